/*
 * Fits the layout to the screen's aspect ratio on Awake. It moves the camera point and this
 * camera, sets where the first platform starts, and picks a device type and splash image on the
 * game controller. SetColor lets other scripts switch the main camera's background among five
 * colors set in the Inspector.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	private GameControllerScript gameControllerScript;
	public Color color1, color2, color3, color4, color5;

	void Awake () {
		gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
		// A 16:9 screen (about 1.78) takes this branch, 3:2 (1.5) the next and 4:3 (about 1.33)
		// the last; wider screens get larger x values for the camera point, the camera and the
		// first platform.
		if (GetComponent<Camera>().aspect > 1.7f) {
			gameControllerScript.cameraPoint.gameObject.transform.localPosition = new Vector3 (45, gameControllerScript.cameraPoint.gameObject.transform.localPosition.y, gameControllerScript.cameraPoint.gameObject.transform.localPosition.z);
			this.transform.position = new Vector3 (7, this.transform.position.y, this.transform.position.z);
			gameControllerScript.firstPlatformPosition=new Vector3(16,0,0);
			gameControllerScript.gameManager.userDevice = GameManager.Device.IPhone5;
            // splashImage needs at least three entries, used in the same order as the branches.
            gameControllerScript.gameManager.splashScreenTexture.mainTexture = gameControllerScript.gameManager.splashImage[0];
		} else if (GetComponent<Camera>().aspect > 1.4f) {
			gameControllerScript.cameraPoint.gameObject.transform.localPosition = new Vector3 (40, gameControllerScript.cameraPoint.gameObject.transform.localPosition.y, gameControllerScript.cameraPoint.gameObject.transform.localPosition.z);
			this.transform.position = new Vector3 (6, this.transform.position.y, this.transform.position.z);
			gameControllerScript.firstPlatformPosition=new Vector3(14,0,0);
			gameControllerScript.gameManager.userDevice = GameManager.Device.IPhone4;
            gameControllerScript.gameManager.splashScreenTexture.mainTexture = gameControllerScript.gameManager.splashImage[1];
		} else {
			gameControllerScript.cameraPoint.gameObject.transform.localPosition = new Vector3 (30, gameControllerScript.cameraPoint.gameObject.transform.localPosition.y, gameControllerScript.cameraPoint.gameObject.transform.localPosition.z);
			this.transform.position = new Vector3 (4, this.transform.position.y, this.transform.position.z);
			gameControllerScript.firstPlatformPosition=new Vector3(10,0,0);
			gameControllerScript.gameManager.userDevice = GameManager.Device.Ipad;
            gameControllerScript.gameManager.splashScreenTexture.mainTexture = gameControllerScript.gameManager.splashImage[2];
		}
	}

	public void SetColor(int colorNumber) {
		// Numbers outside 1–5 leave the background unchanged; this sets Camera.main, which need
		// not be the camera this script is on.
		if (colorNumber == 1) {
			Camera.main.backgroundColor = color1;
		} else if (colorNumber == 2) {
			Camera.main.backgroundColor = color2;
		} else if (colorNumber == 3) {
			Camera.main.backgroundColor = color3;
		} else if (colorNumber == 4) {
			Camera.main.backgroundColor = color4;
		} else if (colorNumber == 5) {
			Camera.main.backgroundColor = color5;
		}
	}
}
