/*
 * A collectible coin that spins its sprite. When the player touches it during a running game, it
 * hides itself, adds one point, refreshes the scoreboard and plays the pickup sound.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {

	public GameObject spriteCoin;
	private GameControllerScript gameControllerScript;

	// Use this for initialization
	void Start () {
		gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Turns one degree per frame, so spin speed follows frame rate.
		spriteCoin.transform.Rotate (Vector3.back);
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player" && gameControllerScript.gameManager.gameState == GameManager.GameState.GameRunning) {
			this.gameObject.SetActive (false);
			gameControllerScript.gameManager.SetScore (1);
			gameControllerScript.uIScript.ActiveScoreBoard ();
			gameControllerScript.audioManagerScript.PlayTokenCollection ();
		}
	}
}
