// The prefabs and resources the game loads with Resources.Load: a car prefab for each car of the
// catalogue ("CarsPrefab/<car>") and the pedestrians' fall-down animation ("FallDown").
using System.IO;
using System.Linq;
using UnityEngine;

public static class Prefabs
{
	class Catalogue
	{
		public _CarProperties[] Cars = null;
	}

	/// <summary>The car catalogue shipped with the game (src/CarProperties.json).</summary>
	public static _CarProperties[] ReadCatalogue()
	{
		using (Stream stream = typeof(CarProperties).Assembly.GetManifestResourceStream("CarProperties.json"))
		using (StreamReader reader = new StreamReader(stream))
			return JsonUtility.FromJson<Catalogue>(reader.ReadToEnd()).Cars;
	}

	public static void Register()
	{
		foreach (_CarProperties car in ReadCatalogue())
			EngineHost.RegisterResource("CarsPrefab/" + car._CarName, () => Car(car));
		EngineHost.RegisterResource("FallDown", () => new RuntimeAnimatorController { name = "FallDown" });
	}

	/// <summary>A car: its scripts and body on the root, and the collider tagged "Car" two levels below it.</summary>
	static GameObject Car(_CarProperties properties)
	{
		GameObject root = new GameObject(properties._CarName, typeof(VehicleControl), typeof(Rigidbody), typeof(AudioSource), typeof(CustomPlayerController), typeof(MeshRenderer));
		Cars car = root.AddComponent<Cars>();
		car.carName = properties._CarName;
		car.health = properties._Health;
		car.body = root.GetComponent<MeshRenderer>();
		car.myMaterials = properties._PalleteColor.Select((c, i) => new Material { name = properties._CarName + "Paint" + i, color = c })
			.Concat(new[] { new Material { name = properties._CarName + "SliderPaint" } }).ToArray();
		new GameObject("Interior").transform.SetParent(root.transform);
		GameObject wheel = new GameObject("SteeringWheel");
		wheel.transform.SetParent(root.transform);
		car.steeringWheel = wheel.transform;
		GameObject body = new GameObject("Body");
		body.transform.SetParent(root.transform);
		GameObject collider = new GameObject("CarCollider", typeof(Collider));
		collider.tag = "Car";
		collider.transform.SetParent(body.transform);
		return root;
	}
}
