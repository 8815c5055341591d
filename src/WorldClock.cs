/// <summary>
/// The world clock server's answer, read with JsonUtility; currentDateTime is like
/// "2026-12-14T06:30-05:00".
/// </summary>
[System.Serializable]
public class WorldClock {
	public string currentDateTime;
}
