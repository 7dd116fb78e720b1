using UnityEngine;

public class ObstacleScript : MonoBehaviour 
{
	public int id;
	
	private GameControllerScript gameControllerScript;
	private DeployerScript deployerScript;
	
	public GameObject endPoint;
	public GameObject[] deployerPoint;
	
	private Rigidbody deployerRigidBody;
	
	// Use this for initialization
	void Start () 
	{
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();	
	}
	
	void OnEnable()
	{
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		SetDeployer();
	}
	
	
	void Update()
	{
		float distenceOfEnd = transform.position.x - gameControllerScript.myCamera.transform.position.x;
		
		// Once 20 units left of the camera the obstacle is handed back for reuse.
		if (distenceOfEnd < -20.0f)
		{
			gameControllerScript.ResetObstacles(this.gameObject);		
		}
	} 
	
	public void SetDeployer()
	{
		// Takes the first pooled deployer; with an empty pool the obstacle gets none.
		if (gameControllerScript.deployerSet.Count != 0)
		{
			// Retreive one deployer from deployerSet list
			GameObject myDeployer = gameControllerScript.deployerSet[0];
		
			// set deployer to deployerPoint
			myDeployer.transform.parent = deployerPoint[0].transform;
			// Zeroed after reparenting so the deployer sits exactly on the point.
			myDeployer.transform.localPosition = Vector3.zero;
		
			// get respective Deployer script from myDeployer
			deployerScript = myDeployer.GetComponent<DeployerScript>(); 
		
			// set moveTowardsObject
			deployerScript.moveTowardsObject = deployerPoint[1];
		
			// pass this obstacle to Deployer script
			deployerScript.obstacleScript = this; 
		
			// disable its gravity
			deployerScript.deployerRigidBody.useGravity = false;
		
			// activate it
			myDeployer.SetActive(true);
		
			// remove deployer from deployerSet List
			gameControllerScript.deployerSet.RemoveAt(0);
		}
		else
		{
			Debug.Log("Deployer List is Empty !! Please wait");
		}
	}
}
