/*
 * Moves a ceiling piece toward the game controller's ceiling target every frame. Once the piece
 * falls far behind the camera, it hands itself back to the controller for reuse.
 */
using UnityEngine;

public class CeilingScript : MonoBehaviour {

	public GameObject ceilingEndPoint;
	private GameControllerScript gameControllerScript;
	public Transform[] obstaclePlace;
	// Use this for initialization
	void Start () {
		gameControllerScript= GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
	}
	
	// Update is called once per frame
	void Update () {
		if ((gameControllerScript.gameManager.gameState == GameManager.GameState.GameRunning)||(gameControllerScript.gameManager.gameState == GameManager.GameState.Tutorial)) {
			// The step is ceilingMovementSpeed units per frame, not scaled by frame time; in any
			// state other than these four the ceiling stays put.
			transform.position = Vector3.MoveTowards (transform.position, gameControllerScript.ceilingMovementTargetPoint, gameControllerScript.gameManager.ceilingMovementSpeed);
		} else if ((gameControllerScript.gameManager.gameState == GameManager.GameState.GameReady)||(gameControllerScript.gameManager.gameState == GameManager.GameState.GameOver)) {
			transform.position = Vector3.MoveTowards (transform.position, gameControllerScript.ceilingMovementTargetPoint, gameControllerScript.gameManager.ceilingMovementSpeed);
		}
		// Recycled once its x is more than 40 units left of the camera.
		if ((transform.localPosition.x - gameControllerScript.myCamera.transform.position.x) < -40) {
			gameControllerScript.ResetCeiling (this.gameObject);
		}
	}
}
