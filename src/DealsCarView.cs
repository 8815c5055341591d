/*
 * Shows one car from the deals screen in 3D, with its health bars, speed and colour controls.
 * Start shows a MoPub banner and then runs a coroutine. The coroutine copies the shared car list,
 * orders it by garage number and finds the car named by Deals.CarViewin3D. After one frame it
 * fills the UI through Init and spawns that car's prefab. Update eases the camera toward a preset
 * position for the vehicle type. The colour methods are called from UI events. They recolour the
 * Cars component in the scene and keep the chosen material index under a "TempCurrentColorOf_"
 * preference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJSON;
using System.Linq;
using Prime31;
using FullSerializer;

public class DealsCarView : MonoBehaviour {

	public enum vehicleType
	{
		car,
		bus,
		miniBus
	}

	public vehicleType currentVehicleType = vehicleType.car;



	/// <summary>
	/// A copy of CarProperties' cars sorted by _CarNumbInGarage. CarNumbertobeViewed indexes into
	/// this list.
	/// </summary>
	public List<_CarProperties> LocalGarageOrderView = new List<_CarProperties>();


	public Transform carSpawnPoint;
	public Text CarSpeed;
	public Text CarHealth;
	public GameObject ColorButtonParent, ColorSliderPurchase;
	public Button ColorButton_1,
	ColorButton_2,
	ColorButton_3,
	ColorButton_4,
	ColorSliderButton;
	public Color ColorFromSlider,
	DemoColorFromSlider;
	public Slider DemoSlider;
	public GameObject[] healthBars,speedBars;
	public Sprite barON,barOFF;
	/// <summary>
	/// If no car in the list matches Deals.CarViewin3D, this keeps its inspector value.
	/// </summary>
	public int CarNumbertobeViewed;
	[HideInInspector]
	public GameObject CurrentVisibleCar;

	public static DealsCarView _inst;


	void Awake()
	{
		if(_inst == null)
		{
			_inst = this;
		}
		 
		// Resets time scale to 1 so that Update's deltaTime-based camera easing moves even if an
		// earlier scene paused time.
		Time.timeScale = 1;

	}
	
	public void Start()
	{
		if (DeviceSize.isPhone ()) {
			MoPub.showBanner (RALVENIXGameConstants.mopubBannerPhoneID, false);

		} else {
			MoPub.showBanner (RALVENIXGameConstants.mopubBannerTabID, false);

		}

		StartCoroutine(_PreInitializing());

	}
	IEnumerator _PreInitializing()
	{
		for(int i = 0; i < CarProperties._instance.Cars.Length; i++)
		{
			LocalGarageOrderView.Add(CarProperties._instance.Cars[i]);
		}
		LocalGarageOrderView = LocalGarageOrderView.OrderBy(x => x._CarNumbInGarage).ToList();
		for(int i = 0; i < LocalGarageOrderView.Count;i++)
		{
			if(LocalGarageOrderView[i]._CarName == Deals.CarViewin3D)
			{
				CarNumbertobeViewed = i;
				break;
			}
		}

		// Waits for the end of the frame before touching the UI and the spawned car.
		yield return new WaitForEndOfFrame();

		Init();

		Destroy(CurrentVisibleCar);
		// Forces the spawn height to 1.5 while keeping the spawn point's x and z.
		carSpawnPoint.position = new Vector3(carSpawnPoint.position.x,1.5f,carSpawnPoint.position.z);
		// The prefab is loaded by the car's name from Resources/CarsPrefab, so the prefab's name
		// must match Deals.CarViewin3D.
		CurrentVisibleCar = Instantiate(Resources.Load("CarsPrefab/" + Deals.CarViewin3D),carSpawnPoint.position,carSpawnPoint.rotation) as GameObject;
		CurrentVisibleCar.transform.parent = Camera.main.GetComponent<MouseOrbitImproved>().garageBaseObject;
		currentVehicleType = vehicleType.car;
	}
	
	void Init()
	{
		// Lights bars by health. A _Health of 4, for example, turns bars 0 to 3 on and bars 4 and
		// 5 off. The healthBars array needs at least six entries.
		for(int i = 0; i < 6; i++)
		{
			if(i < LocalGarageOrderView[CarNumbertobeViewed]._Health)
				healthBars[i].GetComponent<Image>().sprite = barON;
				
			else
				healthBars[i].GetComponent<Image>().sprite = barOFF;
		}

		CarSpeed.text = LocalGarageOrderView[CarNumbertobeViewed]._Speed.ToString() + "mph";
		
		ColorButton_1.GetComponent<Image>().color = LocalGarageOrderView[CarNumbertobeViewed]._PalleteColor[0];
		ColorButton_2.GetComponent<Image>().color = LocalGarageOrderView[CarNumbertobeViewed]._PalleteColor[1];
		ColorButton_3.GetComponent<Image>().color = LocalGarageOrderView[CarNumbertobeViewed]._PalleteColor[2];
		ColorButton_4.GetComponent<Image>().color = LocalGarageOrderView[CarNumbertobeViewed]._PalleteColor[3];

		// For these three buses the four palette buttons are hidden and only the slider button is
		// shown, moved to a left-hand position.
		if (Deals.CarViewin3D == "Topsy_Turvy_Bus" || Deals.CarViewin3D == "Minibird_Bus" || Deals.CarViewin3D == "Monster_Bus") {
			ColorButton_1.transform.parent.gameObject.SetActive(false);
			ColorButton_2.transform.parent.gameObject.SetActive(false);
			ColorButton_3.transform.parent.gameObject.SetActive(false);
			ColorButton_4.transform.parent.gameObject.SetActive(false);
			ColorSliderButton.GetComponent<RectTransform>().anchoredPosition = new Vector2 (-54,-125);
			ColorSliderButton.gameObject.SetActive(true);
		} else {
			ColorButtonParent.SetActive (true);
			ColorButton_1.transform.parent.gameObject.SetActive(true);
			ColorButton_2.transform.parent.gameObject.SetActive(true);
			ColorButton_3.transform.parent.gameObject.SetActive(true);
			ColorButton_4.transform.parent.gameObject.SetActive(true);
			ColorSliderButton.GetComponent<RectTransform>().anchoredPosition = new Vector2 (100,-125);	
			ColorSliderButton.gameObject.SetActive(true);
			ColorSliderPurchase.SetActive(false);
		}




	}

	void Update()
	{
		// Each frame the camera moves deltaTime of the remaining distance toward the target, so it
		// slows as it gets close. Only the car case is set in this file.
		switch (currentVehicleType) {
		case vehicleType.bus:
			Camera.main.transform.localPosition = Vector3.Lerp (Camera.main.transform.localPosition, new Vector3 (-1.6f, 0, -10.7f), 1f * Time.deltaTime);
			break;
		case vehicleType.miniBus:
			Camera.main.transform.localPosition = Vector3.Lerp (Camera.main.transform.localPosition,new Vector3(-0.8f,-1.4f,-11.5f),1f * Time.deltaTime);
			break;
		case vehicleType.car:
			Camera.main.transform.localPosition = Vector3.Lerp (Camera.main.transform.localPosition, new Vector3 (-0.43f, -2.06f, -11.95f), 1f * Time.deltaTime);
			break;
		}
	}
	

	#region Custom Color Functions

	public void CloseSliderPurchaseButton()
	{
		ColorButtonParent.SetActive(true);
		ColorSliderPurchase.SetActive(false);
		// GetInt returns 0 when no colour has been stored for this car.
		int MatNo = PlayerPrefs.GetInt ("TempCurrentColorOf_" + LocalGarageOrderView[CarNumbertobeViewed]._CarName);
		Debug.Log ("Color code : " + MatNo);
		FindObjectOfType<Cars> ().SwitchColor (MatNo);
	}

	/// <summary>
	/// Maps the slider to a colour ramp. From 0 to 1 it fades red to green, from 1 to 2 green to
	/// blue, from 2 to 3 blue to red, and from 3 to 4 red to black. Above 4 it rises from black
	/// toward grey and white. For example, 1.5 gives r=0, g=0.5, b=0.5. Alpha is never changed, and
	/// negative values change nothing.
	/// </summary>
	public void Demo_ColorSliderValueChange()
	{
		
		if(DemoSlider.value >= 0 && DemoSlider.value <= 1)
		{
			DemoColorFromSlider.r = 1 - DemoSlider.value;
			DemoColorFromSlider.g = DemoSlider.value;
			DemoColorFromSlider.b = 0;
			
			Demo_SliderColorApplication (DemoColorFromSlider);
		}
		else if(DemoSlider.value > 1 && DemoSlider.value <= 2)
		{
			float value = (DemoSlider.value - 1) / 1;
			
			DemoColorFromSlider.g = 1 - value;
			DemoColorFromSlider.b = value;
			DemoColorFromSlider.r = 0;
			
			Demo_SliderColorApplication (DemoColorFromSlider);
		}
		else if(DemoSlider.value > 2 && DemoSlider.value <= 3)
		{
			float value = (DemoSlider.value - 2) / 1;
			
			DemoColorFromSlider.g = 0;
			DemoColorFromSlider.b = 1 - value;
			DemoColorFromSlider.r = value;
			
			Demo_SliderColorApplication (DemoColorFromSlider);	
		}
		else if(DemoSlider.value > 3 && DemoSlider.value <= 4)
		{
			float value = (DemoSlider.value - 3) / 1;
			
			DemoColorFromSlider.g = 0;
			DemoColorFromSlider.b = 0;
			DemoColorFromSlider.r = 1 - value;
			
			Demo_SliderColorApplication (DemoColorFromSlider);	
		}
		else if(DemoSlider.value > 4)
		{
			float value = (DemoSlider.value - 4) / 1;
			
			DemoColorFromSlider.g = value;
			DemoColorFromSlider.b = value;
			DemoColorFromSlider.r = value;
			
			Demo_SliderColorApplication (DemoColorFromSlider);	
		}
		
	}

	
	public void ColorButton_MultipleColor_func(int MatNo)
	{
		// Indices 0 to 3 are the fixed palette materials. Index 4 is the custom slider colour
		// slot.
		if(MatNo != 4)
		{
			FindObjectOfType<Cars>().SwitchColor(MatNo);
			PlayerPrefs.SetInt ("TempCurrentColorOf_" + LocalGarageOrderView[CarNumbertobeViewed]._CarName, MatNo);
			PlayerPrefs.Save ();
		}
		else
		{
			// Without the colour picker purchase, the purchase panel is shown instead of the
			// palette. With it, only the index is stored, because the colour itself is set through
			// Demo_SliderColorApplication.
			if (!RALVENIXGameConstants.IsColorPickerPurchased) {
				ColorButtonParent.SetActive (false);
				ColorSliderPurchase.SetActive (true);
			} else {
				PlayerPrefs.SetInt ("TempCurrentColorOf_" + LocalGarageOrderView[CarNumbertobeViewed]._CarName, MatNo);	
				PlayerPrefs.Save ();
			}
		}
	}
	
	public void CloseSlider()
	{
		ColorButtonParent.SetActive(true);

	}
	
	public void Demo_SliderColorApplication(Color DemoSliderVal)
	{
		// The argument is replaced by the DemoColorFromSlider field, so the field's value is what
		// gets applied.
		DemoSliderVal = DemoColorFromSlider;
		if(FindObjectOfType<Cars>() != null)
		{
			// Writes the colour into material slot 4 and then switches the car to that slot.
			FindObjectOfType<Cars>().myMaterials[4].color = DemoSliderVal;
			FindObjectOfType<Cars>().SwitchColor(4);
		}
	}
	#endregion



	public void BackToDeals()
	{
		SceneManager.LoadScene("Deals");
	}
}
