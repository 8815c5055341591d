// Stand-in for the Unity engine (not Unity itself): GameManager imports UnityEngine.Analytics and
// calls nothing in it.
namespace UnityEngine.Analytics { }
