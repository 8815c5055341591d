/*
 * Holds the inspector-configured list of cars and sets up each car's garage slot, coin price and
 * unlock state when the scene starts. Awake registers the first instance as the shared singleton
 * and can unlock every car from a constant flag. Start then reorders the array by garage number,
 * assigns coin prices by car name, and unlocks any car whose "CarIsUnlock_" preference is set. If
 * the combo purchase flag is on, it writes that flag for every car and unlocks them all.
 */
using UnityEngine;
using SimpleJSON;
using Prime31;

public class CarProperties : MonoBehaviour {
	public _CarProperties[] Cars;
	
	/// <summary>
	/// Only the first CarProperties to wake is stored here, and other scripts read the car list
	/// through it.
	/// </summary>
	public static CarProperties _instance;
	
	void Awake()
	{
		if(_instance == null)
		{
			_instance = this;
		}
		if (RALVENIXGameConstants.UnlockEveryCar) {
						for (int i = 0; i < Cars.Length; i++) {
							Cars [i]._IsCarUnlocked = true;
							Cars [i]._UnlockByCoin = false;
							Cars [i]._UnlockByIAP = false;
						}
					}
	}

	/// <summary>
	/// Puts each car at the index equal to its _CarNumbInGarage minus one by swapping it with the
	/// car that owns that slot. For example, slot numbers [2,1,3] give i=0 looking for slot 1,
	/// finding it at j=1 and swapping, which produces [1,2,3].
	/// </summary>
	void SortItOut () {
		for(int i = 0; i < Cars.Length; i++)
		{
			_CarProperties car = new _CarProperties();
			_CarProperties slotOwner = new _CarProperties();
			int slotOwnerIndex = 0;
			if(Cars[i]._CarNumbInGarage != i+1)
			{
				for(int j = 0; j < Cars.Length; j++)
				{
					if(Cars[j]._CarNumbInGarage == i+1)
					{
						slotOwner = Cars[j];
						slotOwnerIndex = j;
						break;
					}
				}
				car = Cars[i];
				Cars[i] = slotOwner;
				Cars[slotOwnerIndex] = car;
			}
		}
	}


	void Start()
	{
		// Sorting runs first, so later loops and other scripts see the cars in garage order.
		SortItOut();
		
		for (int i = 0; i < Cars.Length; i++) 
		{
			switch (Cars [i]._CarName) {
			case "Sedan":
				// The Sedan's unlock flag is written every time, so the check below always unlocks
				// it.
				P31Prefs.setBool ("CarIsUnlock_Sedan", true);
				Cars [i].CoinValue = RALVENIXGameConstants.SedanCoins;
				break;
			case "Taxi":
				Cars [i].CoinValue = RALVENIXGameConstants.TaxiCoins;
				break;
			case "CopCar":
				Cars [i].CoinValue = RALVENIXGameConstants.CopCarCoins;
				break;
			case "FireTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.FireTruckCoins;
				break;
			case "TowTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.TowTruckCoins;
				break;
			case "DumpTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.DumpTruckCoins;
				break;
			case "Limo":
				Cars [i].CoinValue = RALVENIXGameConstants.LimoCoins;
				break;
			case "Bus":
				Cars [i].CoinValue = RALVENIXGameConstants.BusCoins;
				break;
			case "Ambulance":
				Cars [i].CoinValue = RALVENIXGameConstants.AmbulanceCoins;
				break;
			case "Tank":
				Cars [i].CoinValue = RALVENIXGameConstants.TankCoins;
				break;
			case "SwatTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.SwatTruckCoins;
				break;
			case "CuteCar":
				Cars [i].CoinValue = RALVENIXGameConstants.CuteCarCoins;
				break;
			case "MonsterTruck":
				Cars [i].CoinValue = RALVENIXGameConstants.MonsterTruckCoins;
				break;
			case "VintageCar":
				Cars [i].CoinValue = RALVENIXGameConstants.VintageCarCoins;
				break;
			case "DuneBuggy":
				Cars [i].CoinValue = RALVENIXGameConstants.DuneBuggyCoins;
				break;

			}
			
		}
		// This reads the singleton's array, which is this array when this component is the
		// registered instance.
		for (int i = 0; i < _instance.Cars.Length;i++) {
			if (P31Prefs.getBool ("CarIsUnlock_" + _instance.Cars [i]._CarName)) {
				_instance.Cars [i]._IsCarUnlocked = true;
				_instance.Cars [i]._UnlockByCoin = false;
				_instance.Cars [i]._UnlockByIAP = false;
			}
		}

		if (RALVENIXGameConstants.ComboPurchased) {
			for (int i = 0; i < Cars.Length; i++) {
				// The flag is written through PlayerPrefsX, while the loop above reads flags
				// through P31Prefs.
				PlayerPrefsX.SetBool ("CarIsUnlock_" + Cars [i]._CarName, true);
				PlayerPrefs.Save();
				Cars [i]._IsCarUnlocked = true;
				Cars [i]._UnlockByCoin = false;
				Cars [i]._UnlockByIAP = false;
			}
		}
	}

	


}
