/*
 * Runs the character shop. Ids start at 1; each unlock is stored under "unlockCharacter" plus the
 * id, and the chosen id under "lastCharacterSelected". SelectThisPlayer either selects an unlocked
 * character or, with enough tokens, spends them through GameManager.SetTokens and unlocks it,
 * leaving selection to a later tap. UnlockAllCharacters unlocks every id and raises a static
 * event, and the distinct-id list decides whether the unlock-all panel stays visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerSelectionController : MonoBehaviour 
{
	
	public delegate void UnlockAllCharactersDelegate();
	public static event UnlockAllCharactersDelegate OnUnlockAllCharacters;
	
	private GameControllerScript gameControllerScript;
	public Sprite[] characters;
	public SpriteRenderer playerBall;
	
	private int totalCharacter;
	
	private string playerPrefName = "unlockCharacter";
	public static bool unlockedAllCharacters = false;
	
	public List<int> unlockedCharacterIdList = new List<int>();
		
	public static bool canPlayScrollSound = false;
	
	void OnEnable()
	{
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	}
	// Use this for initialization
	void Start () 
	{
		// Start runs after OnEnable, so gameControllerScript is already found when
		// LastTimeSelectedPlayer reaches the UI.
		totalCharacter = characters.Length;
		
		LastTimeSelectedPlayer();
		
		if (PlayerPrefs.GetInt("unlockAllCharacters", 0) == 1)
			unlockedAllCharacters = true;	
		
	}
	
	public void SelectThisPlayer(int playerId, int priceOfThisPlayer)
	{
		playerPrefName = "unlockCharacter" + playerId;
		
		// if player already unlocked
		if (PlayerPrefs.GetInt(playerPrefName) == 1)
		{
			SelectPlayer(playerId);
			
			gameControllerScript.audioManagerScript.PlayButtonClick();
		}
		else
		{
			// A balance equal to the price is enough: 50 tokens buy a 50-token character and leave
			// 0.
			if (gameControllerScript.gameManager.totalTokens < priceOfThisPlayer)
			{
				gameControllerScript.uIScript.ShowAlert("NOT ENOUGH COINS");
				
				gameControllerScript.audioManagerScript.PlayButtonClick();
			}
			else if (gameControllerScript.gameManager.totalTokens >= priceOfThisPlayer)
			{				
				gameControllerScript.gameManager.SetTokens(-priceOfThisPlayer);
				
				UnlockCharacter(playerId);
				gameControllerScript.audioManagerScript.PlayPlayerUnlockClip();
				gameControllerScript.uIScript.ShowAlert("UNLOCKED");
			}
		}
	}
	
	private void SelectPlayer(int playerId)
	{
		PlayerPrefs.SetInt("lastCharacterSelected", playerId);
		
		// Stored ids start at 1 and sprites at 0, so id 3 shows characters[2].
		playerId = playerId - 1; //for exact array number
		
		StartCoroutine(WaitAndSelectPlayer(playerId));
	}
	
	IEnumerator WaitAndSelectPlayer(int playerId)
	{	
		// Waiting zero seconds still resumes on a later frame, after the current click is handled.
		yield return new WaitForSeconds(0.0f);
			
		gameControllerScript.uIScript.DeactivatePlayerMenu();
		
		// With the game-over panel open, the replay action runs instead of the sprite being set
		// here.
		if (gameControllerScript.uIScript.gameOverPanel.activeSelf)
		{	
			yield return new WaitForSeconds(0.5f);
			gameControllerScript.uIScript.ButtonReplayAfterSelectPlayer();
		}
		else
		{
			playerBall.sprite = characters[playerId];
		}
	}
	
	private void UnlockCharacter(int playerId)
	{
		playerPrefName = "unlockCharacter" + playerId;
		
		PlayerPrefs.SetInt(playerPrefName, 1);
		
		gameControllerScript.uIScript.priceMenu.SetActive(false);
	}
	
	private void LastTimeSelectedPlayer()
	{
		// With nothing stored, the default id 1 selects characters[0].
		int newCharacterId = PlayerPrefs.GetInt("lastCharacterSelected", 1);
		
		newCharacterId = newCharacterId - 1; //for exact array number
		
		playerBall.sprite = characters[newCharacterId];
		
		gameControllerScript.uIScript.DeactivatePlayerMenu();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	// purchase all player
	public void UnlockAllCharacters() 
	{	
		// Ids 1 to characters.Length are unlocked, matching the keys that start at 1.
		for (int i = 0; i < characters.Length; i++)
		{
			UnlockCharacter(i + 1);
		}
		
		gameControllerScript.uIScript.priceMenu.SetActive(false);
		
		// send the broadcast to all player scroller scripts
		if (OnUnlockAllCharacters != null)
		{
			OnUnlockAllCharacters();
		}
		
		gameControllerScript.uIScript.unlockAllPanel.SetActive(false);	
	}
	
	public void AddUnlockedCharacterIdInToList(int id)
	{
		// Duplicates return early, so the list holds distinct ids.
		foreach (int i in unlockedCharacterIdList)
		{
			if (i == id)
				return;
		}
		
		unlockedCharacterIdList.Add(id);
		
		if (CanActivePurchaseAllPanel())
		{
			gameControllerScript.uIScript.unlockAllPanel.SetActive(true);	
		}
		else
		{
			gameControllerScript.uIScript.unlockAllPanel.SetActive(false);
		}
	}
	
	public bool CanActivePurchaseAllPanel()
	{
		// With 6 characters, the panel shows while 5 or fewer are listed; before Start,
		// totalCharacter is 0 and this returns false.
		if (unlockedCharacterIdList.Count >= totalCharacter)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
}
