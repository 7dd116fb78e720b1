/*
 * Keeps this object alive across scene loads, marks the first four characters unlocked on each
 * start, and clears the restart flag whenever the object is destroyed or the application quits.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

	// Use this for initialization
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		PlayerPrefs.GetInt("isClickedOnRestart", 0);
		PlayerPrefs.GetInt("highScore", 0);
		PlayerPrefs.GetInt("AudioVolume", 1);
		PlayerPrefs.GetInt("gamePlayCounter", 0);
		PlayerPrefs.GetInt("NoAngleAdsFromMivator", 0);
		PlayerPrefs.GetInt("totalTokens", 0);
		PlayerPrefs.GetInt("unlockAllCharacters", 0);
		PlayerPrefs.GetInt("lastCharacterSelected", 1);
		for (int i = 1; i <= 15; i++)
		{
			string temp = "unlockCharacter" + i;
			PlayerPrefs.GetInt(temp, 0);
		}
		// Characters 1 to 4 are set to 1 on every Awake, so they end up unlocked even if 0 was
		// stored.
		for (int i = 1; i <= 4; i++)
		{
			string temp = "unlockCharacter" + i;
			PlayerPrefs.SetInt(temp, 1);
		}
	}
	void OnApplicationQuit()
	{
		SaveData();
	}

	void OnDestroy()
	{
		SaveData();
	}

	/// <summary>
	/// Setting the flag to 0 makes GeneratePlatform start at firstPlatformPosition.
	/// </summary>
	void SaveData()
	{
		PlayerPrefs.SetInt("isClickedOnRestart", 0);
	}
}
