/*
 * Each time it is enabled, looks up the game controller and sets the arrow's local x to 12, 16 or
 * 18 for the three matched device types; any other device keeps its current position.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour {

    private GameControllerScript gameControllerScript;
    void OnEnable()
    {
        gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();

        if (gameControllerScript.gameManager.userDevice == GameManager.Device.Ipad)
        {
            transform.localPosition = new Vector3(12, 0, 0);
        }
        else if (gameControllerScript.gameManager.userDevice == GameManager.Device.IPhone4)
        {
            transform.localPosition = new Vector3(16, 0, 0);
        }
        else if (gameControllerScript.gameManager.userDevice == GameManager.Device.IPhone5)
        {
            transform.localPosition = new Vector3(18, 0, 0);
        }
    }
}
