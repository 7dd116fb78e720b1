/*
 * Hands a platform back to GameControllerScript once it is more than 17 units left of the camera,
 * and shows its coin again when a non-starting platform is enabled.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour 
{
	private GameControllerScript gameControllerScript;
	public PlatformUpperPartScript platformUpperPartScript; 
	public GameObject coinOnPlatform;
	public GameObject platformSizeObject;
	
	public bool isStartingPlatform = false;
	
	
	// Use this for initialization
	void Start () 
	{
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
	}

	void OnEnable()
	{
		if (!isStartingPlatform)
		{
			coinOnPlatform.SetActive(true);
			isStartingPlatform = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		float distenceOfPlatform = transform.localPosition.x - gameControllerScript.myCamera.transform.position.x;
		
		// A platform at x 3 is reset once the camera's x goes past 20.
		if (distenceOfPlatform < -17.0f)
		{
			gameControllerScript.ResetPlatform(this.gameObject);		
		}
	}
}
