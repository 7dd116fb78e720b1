/*
 * Scales one arrow dot for iPad or iPhone at start, then every frame tells the arrow script, by
 * dotId, to deactivate the dot once it passes the limits and to activate it otherwise.
 */
using UnityEngine;

public class ArrowDotScript : MonoBehaviour {

	public int dotId;

	private GameControllerScript gameControllerScript;

	public Vector3 arrowDotSizeForIpad;
	public Vector3 arrowDotSizeForIphone;

	void Start () {

		gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();

		if (gameControllerScript.gameManager.userDevice == GameManager.Device.Ipad) {

			this.transform.localScale = arrowDotSizeForIpad;
		}
		else
		{
			this.transform.localScale = arrowDotSizeForIphone;
		}
	}
	
	void Update () {

		// Y is tested in world space but x in local space.
		if (transform.position.y > 8f || transform.localPosition.x > 17f) {

			gameControllerScript.arrowScript.ActivateDeactivateMe(dotId, false);
		}
		else{

			gameControllerScript.arrowScript.ActivateDeactivateMe(dotId, true);
		}

	}
}
