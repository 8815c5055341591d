using UnityEngine;

/// <summary>
/// One car of the catalogue that CarProperties holds: how it is unlocked, its garage slot, its
/// stats and the four palette colours offered in the garage.
/// </summary>
[System.Serializable]
public class _CarProperties {
	public string _CarName;
	public int CoinValue;
	public bool _IsCarUnlocked;
	public bool _UnlockByCoin;
	public bool _UnlockByIAP;
	public bool _UnlockByLevel;
	public string _IAP_id;
	public int _CarNumbInGarage;
	public int _Speed;
	public int _Health;
	public Color[] _PalleteColor = new Color[4];
}
