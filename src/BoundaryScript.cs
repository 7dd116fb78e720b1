/*
 * Ends the game when the player enters this trigger volume during a running game; entries in other
 * states are ignored.
 */
using UnityEngine;

public class BoundaryScript : MonoBehaviour {

	private GameControllerScript gameControllerScript;

	// Use this for initialization
	void Start () {
		gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col) {
		if (col.tag == "Player" && gameControllerScript.gameManager.gameState == GameManager.GameState.GameRunning) {
			gameControllerScript.playerScript.CallGameOverEvent (true);
		}
	}
}
