/*
 * Spins this object about the negative z axis each frame at a speed picked by GameManager's level,
 * and stops turning at Hard and VeryHard.
 */
using UnityEngine;

public class RotationScript : MonoBehaviour 
{
	private GameControllerScript gameControllerScript;
	public float rotationSpeedInVeryEasyLevel;
	public float rotationSpeedInEasyLevel;
	public float rotationSpeedInMediumLevel;
	
	// Use this for initialization
	void Start () 
	{
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The speed is not scaled by Time.deltaTime, so it is degrees per frame and the turn rate
		// follows the frame rate.
		if (gameControllerScript.gameManager.gameLevel == GameManager.GameLevel.VeryEasy)
			transform.Rotate(Vector3.back * rotationSpeedInVeryEasyLevel);
		else if (gameControllerScript.gameManager.gameLevel == GameManager.GameLevel.Easy)
			transform.Rotate(Vector3.back * rotationSpeedInEasyLevel);
		else if (gameControllerScript.gameManager.gameLevel == GameManager.GameLevel.Medium)
			transform.Rotate(Vector3.back * rotationSpeedInMediumLevel);
	}
}
