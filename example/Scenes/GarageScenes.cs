// The garage scenes' objects, as the game's scene files hold them: Garage, Deals and DealsCarView.
using System.Linq;
using UnityEngine;

public static class GarageScenes
{
	public static void Register()
	{
		Host.Scene("Garage", Garage);
		Host.Scene("Deals", Deals);
		Host.Scene("DealsCarView", DealsCarView);
	}

	/// <summary>
	/// The garage: the turning base that holds the shown car (the vehicle stand on it, scaled per
	/// car), the orbit camera, and BaseGarage with its panel, six health bars and popups.
	/// </summary>
	static void Garage(string scene)
	{
		Transform garageBase = OrbitCamera();
		BaseGarage garage = new GameObject("BaseGarage").AddComponent<BaseGarage>();
		garage.vehicleBase = new GameObject("VehicleBase").transform;
		garage.vehicleBase.SetParent(garageBase);
		garage.vehicleBaseScales = Enumerable.Repeat(Vector3.one, 15).ToList();
		Ui.Fill(garage, ("healthBars", 6));
		Ui.Nest(garage.ColorButtonParent, garage.ColorButton_1, garage.ColorButton_2, garage.ColorButton_3, garage.ColorButton_4);
		Ui.Hide(garage.CarLockedPopUp, garage.NotEnoughCoinsSlider, garage.ColorSliderPurchase, garage.ColorSliderParent);
	}

	/// <summary>The deals screen; its car buttons call Deals.ViewCar with the car's name.</summary>
	static void Deals(string scene)
	{
		new GameObject("Deals", typeof(Deals));
	}

	/// <summary>The 3D view of a car from the deals: the orbit camera and DealsCarView's panel.</summary>
	static void DealsCarView(string scene)
	{
		OrbitCamera();
		DealsCarView view = Ui.Fill(new GameObject("DealsCarView").AddComponent<DealsCarView>(), ("healthBars", 6));
		Ui.Nest(view.ColorButtonParent, view.ColorButton_1, view.ColorButton_2, view.ColorButton_3, view.ColorButton_4);
		Ui.Hide(view.ColorSliderPurchase);
	}

	/// <summary>The camera tagged MainCamera, orbiting the base the shown car is put on.</summary>
	static Transform OrbitCamera()
	{
		Transform garageBase = new GameObject("GarageBase").transform;
		GameObject camera = new GameObject("Main Camera", typeof(Camera));
		camera.tag = "MainCamera";
		camera.AddComponent<MouseOrbitImproved>().garageBaseObject = garageBase;
		return garageBase;
	}
}
