/*
 * Drives a pooled object that, on each enable, waits, slides toward a target and may then drop
 * under physics. MoveWaitAndFall switches movement on and off for Update and sets canThrow, which
 * FixedUpdate turns into a single downward force. The object goes back to the controller when it
 * hits a "PlaneForDeployer" surface or falls 15 units behind the camera.
 */
using UnityEngine;
using System.Collections;

public class DeployerScript : MonoBehaviour {
	[HideInInspector]
	public ObstacleScript obstacleScript;
	private GameControllerScript gameControllerScript;
	public Rigidbody deployerRigidBody;
	[HideInInspector]
    public GameObject moveTowardsObject;
	[HideInInspector]
	public bool canMove;
	[HideInInspector]
	public bool canThrow;
	private float speed=0.2f;
	// Use this for initialization
	void Start () {
		gameControllerScript= GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
		deployerRigidBody.useGravity = false;
	}

	void OnEnable () {	
		DeactivateRigidBody ();
		// Looked up here as well as in Start because OnEnable runs first and the coroutine below
		// needs the controller.
		gameControllerScript= GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
		canMove=false;
		StartCoroutine (MoveWaitAndFall ());
	}

	void DeactivateRigidBody () {
		deployerRigidBody.isKinematic = true;
		deployerRigidBody.detectCollisions = false;
		deployerRigidBody.useGravity = false;
		deployerRigidBody.Sleep ();
	}

	// Update is called once per frame
	void Update () {
		if ((transform.position.x - gameControllerScript.myCamera.transform.position.x) < -15) {
			gameControllerScript.ResetDeployer (this.gameObject);
		}
		if (canMove == true) {
			transform.position = Vector3.MoveTowards (transform.position, moveTowardsObject.transform.position, speed);
		}
	}

	IEnumerator MoveWaitAndFall () {
		yield return new WaitForSeconds(gameControllerScript.gameManager.waitTime);
		canMove = true;
		yield return new WaitForSeconds(gameControllerScript.gameManager.waitTime);
		canMove = false;
		// Drops only when the deployer is more than 2 units ahead of the player in x, after being
		// moved from its obstacle set up to that set's parent.
		if ((gameControllerScript.playerScript.transform.position.x - transform.position.x) < -2) {
			transform.parent = gameControllerScript.parentObstacleSet.transform.parent;
			canThrow = true;
			obstacleScript.SetDeployer ();
		}				
		// The shared waitTime is re-rolled to between 1 and 3 seconds for the next deployer.
		gameControllerScript.gameManager.waitTime = Random.Range (1f, 3f);
	}

	void FixedUpdate () {
		if (canThrow == true) {
			deployerRigidBody.detectCollisions = true;
			deployerRigidBody.isKinematic = false;
			deployerRigidBody.useGravity = true;
			deployerRigidBody.AddForce (Vector3.down * gameControllerScript.gameManager.deployerForce);
			// Cleared at once so the force is added in a single physics step.
			canThrow = false;
		}
	}

	void OnCollisionEnter (Collision col) {
		if (col.collider.tag == "PlaneForDeployer") {			
			gameControllerScript.ResetDeployer (this.gameObject);
		}
	}
}
