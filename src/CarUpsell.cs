/*
 * When RALVENIXGameConstants.Level_win_lose is true, this waits half a second and then offers one
 * of two things in a popup: the Free Drive chapter, or a locked car the player can now afford. A
 * saved flag marks each offer once it is shown, so it is not shown again. ShowUpsellCar picks the
 * car and stores its slot in index. BuyCrazyVehicle reads index when the player confirms the
 * purchase. A purchase takes coins straight from the stored balance, saves the car's unlock under
 * its name, and logs analytics and achievements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class CarUpsell : MonoBehaviour
{
    public Image carImage;
    public Image carPurchasedImage;
    public Text carName;
    public Text carPurchasedName;
    public Text carCoins;
    public Text chapterCoins;
    public GameObject upsellPopup;
    public GameObject purchasedPopup;
    public GameObject chapterUpsellPopup;
    public List<Sprite> carSprites = new List<Sprite>();
    /// <summary>
    /// Slot of the last car ShowUpsellCar offered. It stays 0 if no car popup was shown, so
    /// BuyCrazyVehicle would then act on car 0.
    /// </summary>
    private int index;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(SHowPopups());

    }

    /// <summary>
    /// If the flag is false, the coroutine yields once and does nothing else.
    /// </summary>
    IEnumerator SHowPopups()
    {
        if (RALVENIXGameConstants.Level_win_lose)
        {
            yield return new WaitForSeconds(.5f);
            ShowUpsellCar();
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Saved under a fixed key with a default of false, so the chapter offer appears at most once
    /// on this device.
    /// </summary>
    static public bool isFreeDriveUpSold
    {
        set { PlayerPrefsX.SetBool("isFreeDriveUpSold", value);}
        get { return PlayerPrefsX.GetBool("isFreeDriveUpSold", false); }
    }

    public void ShowUpsellCar()
    {
        try
        {
            // The chapter is offered only if the player has enough coins, Free Drive is not yet
            // unlocked, and the offer has never been shown.
            if (ScoreManager.GetCoinBalance() >=
                RALVENIXGameConstants.UnlockFreeDrive_Coins && RALVENIXGameConstants.IsFreeDriveModeUnlocked != 1 && !isFreeDriveUpSold)
            {
                chapterCoins.text = RALVENIXGameConstants.UnlockFreeDrive_Coins.ToString();
                chapterUpsellPopup.SetActive(true);
                isFreeDriveUpSold = true;
            }

            var carsUpsold = RALVENIXGameConstants.CarsUpsold;
            // Starts at 1, so car 0 is never offered. The loop does not break, so every car that
            // qualifies gets flagged, but the popup shows only the last one. For example, if cars
            // 2 and 4 qualify, both are marked as upsold and index ends at 4. While the chapter
            // popup is active, no car is offered.
            for (var i = 1; i < CarProperties._instance.Cars.Length; i++)
                if (ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[i].CoinValue &&
                    !carsUpsold[i] && !CarProperties._instance.Cars[i]._IsCarUnlocked && !chapterUpsellPopup.activeSelf)
                {
                    carImage.sprite = carSprites[i];
                    carPurchasedImage.sprite = carSprites[i];
                    carName.text = "You can now unlock the " + "\n" + CarProperties._instance.Cars[i]._CarName;
                    carPurchasedName.text = "You can now drive" + "\n" + "around the " +
                                            CarProperties._instance.Cars[i]._CarName;
                    carCoins.text = CarProperties._instance.Cars[i].CoinValue.ToString();
                    index = i;
                    upsellPopup.SetActive(true);
                    carsUpsold[i] = true;
                }

            // The array is assigned back through the property so the new flags are stored.
            RALVENIXGameConstants.CarsUpsold = carsUpsold;
            if (upsellPopup.activeSelf)
            {
                // Offer analytics fire only when a car popup was opened. item_id is index plus
                // one, so it counts from 1.
                GAHelper.LogEvent("present_offer", "item_id", index + 1);
                GAHelper.LogEvent("present_offer", "item_name", CarProperties._instance.Cars[index]._CarName);
                GAHelper.LogEvent("present_offer", "item_category", "vehicle");
                GAHelper.LogEvent("present_offer", "chapter_name",
                    RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm");
                GAHelper.LogEvent("present_offer", "level", GameManager.gameManager.thisLevelNumber);
            }
        }
        catch (Exception e)
        {
            // Any exception is logged and then swallowed; popups already switched on stay on.
            Debug.Log("Exception during Car Upsell. ERROR: " + e);
        }
    }

    /// <summary>
    /// The event logs up to the coin check run on every tap, including when the player cannot
    /// afford the car.
    /// </summary>
    public void BuyCrazyVehicle()
    {
        GAHelper.LogEvent("car", "get", "get");
        GAHelper.LogEvent("car", "car_name", CarProperties._instance.Cars[index]._CarName);
        GAHelper.LogEvent("car", "chapter_name", RALVENIXGameConstants.GameMode == "FreeDrive" ? "fd" : "pm");
        GAHelper.LogEvent("car", "level", RALVENIXGameConstants.startLevelNo);

        if (RALVENIXGameConstants.GarageFromLevelSelect)
            GAHelper.LogEvent("car", "source", "Level Select");
        else if (RALVENIXGameConstants.GarageFromLevelEnd)
            GAHelper.LogEvent("car", "source", "Game Over");
        else if (RALVENIXGameConstants.GarageFromFreeDrive)
            GAHelper.LogEvent("car", "source", "Free Drive");
        else
            GAHelper.LogEvent("car", "source", "upsell");

        GAHelper.LogEvent("car", "session", RALVENIXGameConstants.SessionCounter);
        GAHelper.LogEvent("car", "coin_used", CarProperties._instance.Cars[index].CoinValue);
        GAHelper.LogEvent("car", "gameplays", RALVENIXGameConstants.gamesCompleted);
        // The balance is checked again at purchase time, because coins may have changed since the
        // offer was shown.
        if (ScoreManager.GetCoinBalance() >= CarProperties._instance.Cars[index].CoinValue)
        {
            GAHelper.UserProperty("unlock_car", index.ToString());
            GAHelper.LogEvent("car", "buy", "buy");
            GAHelper.LogEvent("car", "unlock", "unlock");
            // Writes the new balance directly to the stored key, for example 500 − 300 = 200. The
            // next line then reads it back for display.
            P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE,
                ScoreManager.GetCoinBalance() - CarProperties._instance.Cars[index].CoinValue);
            P31Prefs.setBool("CarIsUnlock_" + CarProperties._instance.Cars[index]._CarName, true);
            GameOver._inst.coinBalance.text = ScoreManager.GetCoinBalance().ToString();
            purchasedPopup.SetActive(true);

            if (CarProperties._instance.Cars[index]._CarName == "Taxi")
            {
                GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_LicensedDriver);
            }

            // Ends true only if every car's saved unlock flag is set. The loop stops at the first
            // locked car, and an empty Cars array leaves it false.
            bool allCarsUnlocked = false;
            for (int i = 0; i < CarProperties._instance.Cars.Length; i++)
            {
                if (!P31Prefs.getBool("CarIsUnlock_" + CarProperties._instance.Cars[i]._CarName))
                {
                    allCarsUnlocked = false;
                    break;
                }
                else
                {
                    allCarsUnlocked = true;
                }
            }

            GAHelper.LogEvent("present_offer", "get_it_now", 1);
            GAHelper.LogEvent("spend_virtual_currency", "item_name", "vehicles");
            GAHelper.LogEvent("spend_virtual_currency", "virtual_currency_name", "coins");
            GAHelper.LogEvent("spend_virtual_currency", "value", CarProperties._instance.Cars[index].CoinValue);

            if (allCarsUnlocked)
            {
                GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_CrazyCollector);
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Checks no balance here and subtracts from the stored value, which defaults to 0. It relies
    /// on the chapter popup having been shown only when the coins covered the price.
    /// </summary>
    public void BuyChapter()
    {
        P31Prefs.setInt(RALVENIXGameConstants.KEY_COINBALANCE,
            P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0) - RALVENIXGameConstants.UnlockFreeDrive_Coins);
        GameOver._inst.coinBalance.text = ScoreManager.GetCoinBalance().ToString();
        GAHelper.LogEvent("unlock_chapter", "chapter_name", "fd");
        GAHelper.LogEvent("unlock_chapter", "coin_balance", P31Prefs.getInt(RALVENIXGameConstants.KEY_COINBALANCE, 0));
        GAHelper.LogEvent("unlock_chapter", "last_unlocked_chapter", "pm");
        GAHelper.LogEvent("unlock_chapter", "last_unlocked_level", RALVENIXGameConstants.gamesCompleted);
        RALVENIXGameConstants.IsFreeDriveModeUnlocked = 1;
        GameServicesHelper.UnlockAchievements(RALVENIXGameConstants.Ach_DrivingPro);
    }

    public void BuyLater()
    {
        // Only records the decline. No flags change, so the offer stays marked as already shown.
        GAHelper.LogEvent("present_offer", "later", 1);
    }


    // Update is called once per frame
    void Update()
    {
    }
}
