/*
 * Maps a car name and a star count to a level-end coin reward. It reads the per-car star tables in
 * RALVENIXGameConstants, where each car name picks its own table and the star count picks the
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinCalculator : MonoBehaviour
{

    private static Dictionary<string, int> dict_carName_coinsIndex;

    /// <summary>
    /// Returns the coin reward for a car at a star rating. starCount is 1-based: 1 star reads index
    /// 0 and 3 stars read index 2; no star (a lost level) pays nothing, and a count past the table
    /// length throws. The table is picked by exact, case-sensitive car name.
    /// </summary>
    public static int LevelEndCoins(string carName, int starCount) {

        if (starCount == 0) {
            return 0;
        }

        // For example, LevelEndCoins("Taxi", 3) returns TaxiStarCoins[2]. A negative starCount
        // gives a negative index and throws.
        switch (carName)
        {
            case "Sedan":
            return RALVENIXGameConstants.SedanStarCoins[starCount-1];
            
            case "Taxi":
            return RALVENIXGameConstants.TaxiStarCoins[starCount-1];

            case "CopCar":
            return RALVENIXGameConstants.CopCarStarCoins[starCount-1];

            case "FireTruck":
            return RALVENIXGameConstants.FireTruckStarCoins[starCount-1];
                    
            case "TowTruck":
            return RALVENIXGameConstants.TowTruckStarCoins[starCount-1]; 
                                
            case "DumpTruck":
            return RALVENIXGameConstants.DumpTruckStarCoins[starCount-1];
                                
            case "DuneBuggy":
            return RALVENIXGameConstants.DuneBuggyStarCoins[starCount-1];
                               
            case "Ambulance":
            return RALVENIXGameConstants.AmbulanceStarCoins[starCount-1];
                                
            case "Tank":
            return RALVENIXGameConstants.TankStarCoins[starCount-1];
                               
            case "SwatTruck":
            return RALVENIXGameConstants.SwatTruckStarCoins[starCount-1];
                               
            case "CuteCar":
            return RALVENIXGameConstants.CuteCarStarCoins[starCount-1];
                                
            case "MonsterTruck":
            return RALVENIXGameConstants.MonsterTruckStarCoins[starCount-1];
                            
            case "Bus":
            return RALVENIXGameConstants.BusStarCoins[starCount-1];
                               
            // The name VintageCar reads the table named VintageStarCoins.
            case "VintageCar":
            return RALVENIXGameConstants.VintageStarCoins[starCount-1];
                                
            case "Limo":
            return RALVENIXGameConstants.LimoStarCoins[starCount-1];
                                

            // Any name not listed pays from the Sedan table. This includes a null name, since a
            // null string falls through to default.
            default:
            return RALVENIXGameConstants.SedanStarCoins[starCount-1];
        }
    }

}
