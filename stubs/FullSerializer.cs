// Stand-in namespace for the FullSerializer library: DealsCarView imports it and calls nothing in it.
namespace FullSerializer { }
