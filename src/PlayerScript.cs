/*
 * Turns mouse or touch input into throws of the ball and reacts to what the ball hits. While the
 * game runs and the ball is at rest, a press shows the arrow. Dragging raycasts onto the InputWall
 * and moves inputTarget, and the aim runs from that target through the ball. A release within the
 * allowed pitch sets commandToThrow, which FixedUpdate turns into one force and a torque. A
 * platform top stops the ball and restores control, a lower part removes control, and the Plane
 * ends the game through CallGameOverEvent.
 */
using UnityEngine;
public class PlayerScript : MonoBehaviour 
{	
	public float step;
	public float torqueSpeed;
	public GameObject arrow, hand;
	
	private bool userControl, input;
	private GameControllerScript gameControllerScript;
	
	private Vector3 currentTouchPosition;	
	private float touchDistance, rotationSpeed = 20.0f;
	private Quaternion _lookRotation;
	private Vector3 _direction;
	
	private Rect leftBottomRectangle;	
	
	private bool userCanThrow;
	
	public Material playerArrowDotColor;
	
	public Color canThrowColor;
	public Color animationColor;
	public Color canNotThrowColor;
	
	private bool isAnimationStarted, isAnimationStopped;
	
	public GameObject inputTarget;
	
	public TweenPosition ballTweenPositionFloatEffect;
	
	private Ray ray;
	private RaycastHit raycasthit;

	// Rigidbody of this object "Player"
	private Rigidbody thisRigidbody;

	private bool commandToThrow;
	
	// Use this for initialization
	void Start () 
	{
		hand.SetActive(false);
		
		userControl = false;
		gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript>();
		thisRigidbody = GetComponent<Rigidbody>();
		
		playerArrowDotColor.color = canThrowColor;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (gameControllerScript.gameManager.gameState == GameManager.GameState.GameRunning)
		{	
			// A key other than the left mouse button, pressed while aiming, cancels the throw
			// without launching.
			if (Input.anyKeyDown && input == true && !Input.GetMouseButtonDown(0)) // cancel throw on any other key press
			{
				ResetControls();
			}				
			else
			{
				SetControls();
			}
		}
		else if (gameControllerScript.gameManager.gameState == GameManager.GameState.Tutorial)
		{
			// The tap that ends the tutorial starts the game and goes straight into SetControls,
			// so the same press also begins aiming.
			if (Input.GetMouseButtonDown(0))
			{	
				gameControllerScript.gameManager.StopTutorial();
				gameControllerScript.gameManager.StartGame();
				SetControls();
			}
			else
				ShowThrowDirection();
		}
	}
	
	void OnCollisionEnter(Collision col)
	{		
		// On landing, velocity is zeroed and rotation frozen, which undoes the spin FixedUpdate
		// added, so the ball rests and SetControls sees zero velocity.
		if (col.collider.tag == "PlatformUpperPart" && gameControllerScript.gameManager.gameState != GameManager.GameState.GameOver)
		{						
			thisRigidbody.useGravity = true;
			thisRigidbody.velocity = Vector3.zero;
			thisRigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			
			gameControllerScript.uIScript.ActiveScoreBoard();
			
			gameControllerScript.ResetTargets();	
			
			userControl = true;
		}
		else if (col.collider.tag == "PlatformLowerPart")
		{
			// A lower part only removes control and lets the ball fall, and OnCollisionStay
			// repeats this while the contact lasts.
			userControl = false;
			thisRigidbody.useGravity = true;
		}
		else if (col.collider.tag == "Plane")
		{
			if (gameControllerScript.gameManager.gameState != GameManager.GameState.GameOver)
			{	
				gameControllerScript.audioManagerScript.PlayWaterEffect();
				CallGameOverEvent(false);
			}
		}
		else if (col.collider.tag == "Ceiling" || col.collider.tag == "Obstacle")
		{	
			gameControllerScript.audioManagerScript.PlayBallBounce();
		}

	}
	
	public void CallGameOverEvent(bool playGameOverSound)
	{
		if (playGameOverSound)
			gameControllerScript.audioManagerScript.PlayGameOver();
		
		// The state is set before SetScore(0), so GameManager.SetLevel takes its non-running
		// branch and slows the ceiling to 0.01.
		gameControllerScript.gameManager.gameState = GameManager.GameState.GameOver;	
		
		userControl = false;
		
		// highScore is kept only in memory during play and is written to PlayerPrefs here.
		PlayerPrefs.SetInt("highScore", gameControllerScript.gameManager.highScore);		
		gameControllerScript.gameManager.SetScore(0);		
	
		gameControllerScript.uIScript.ActiveGameOverPanel();
		gameControllerScript.gameManager.CallAdsEvent();
	}
	
	void OnCollisionStay(Collision col)
	{
		if (col.collider.tag == "PlatformLowerPart")
		{
			thisRigidbody.useGravity = true;				
			userControl = false;
		}
	}
	
	private void  SetControls()
	{	
		// checking velocity of player to decide user control
		if (thisRigidbody.velocity == Vector3.zero)
		{
			userControl = true;	
		}
		else
		{
			userControl = false;
			arrow.gameObject.SetActive(false);
		}
		
		if (userControl)
		{
			if (Input.GetMouseButtonDown(0))
			{							
				playerArrowDotColor.color = canThrowColor;
				
				arrow.gameObject.SetActive(true);
				
				gameControllerScript.uIScript.DeactiveScoreBoard();
				
				input = true;
			}
			else if (Input.GetMouseButton(0) && input)
			{				
				// set direction
				SetThrowADirection();
				
				// save this direction to direction variable and
				// rotate the x wings of the arrow towards the direction
				ShowThrowDirection();
			
			}			
			else if (Input.GetMouseButtonUp(0) && input)
			{
				OnMouseReleaseEvent();
			}
		}
	}
	
	void FixedUpdate()
	{
		if (commandToThrow)  
		{
			// The direction runs from the target to the ball, so dragging down-left aims up-right.
			// Multiplying by mass gives the same change in velocity whatever the mass.
			thisRigidbody.AddForce((transform.position - (inputTarget.transform.position)).normalized * thisRigidbody.mass * step);
			
			thisRigidbody.AddTorque(transform.forward * torqueSpeed);
			
			// The flag is cleared at once, so each release pushes for a single physics step.
			commandToThrow = false;
		}		
	} 
	
	private void SetThrowADirection()
	{
		if (Input.GetMouseButton(0))
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);			
			if (Physics.Raycast(ray, out raycasthit, 1500))
			{
				GameObject hitPlane = raycasthit.collider.transform.gameObject;
				if (hitPlane.gameObject.tag == "InputWall")
				{					
					// z is forced to 0 so the target stays in the ball's plane, whose z position
					// is frozen.
					inputTarget.transform.position = new Vector3(raycasthit.point.x, raycasthit.point.y, 0.0f);
				}
			}
		}
	}
	
	
	
	
	private void ShowThrowDirection()
	{
		arrow.gameObject.SetActive(true);
		
		_direction = transform.position - inputTarget.transform.position;
		_lookRotation = Quaternion.LookRotation(_direction);
		
		// Upward pitch shows here as 270–360, so only aims 30° to 90° above horizontal pass:
		// up-right at 45° gives 315 and can be thrown, while a flat aim gives 0.
		if (_lookRotation.eulerAngles.x > 270 && _lookRotation.eulerAngles.x < 330)
		{
			userCanThrow = true;
			playerArrowDotColor.color = canThrowColor;
			
			// These flags make StartAnimation and StopAnimation run once per change between
			// allowed and disallowed aim, not every frame.
			if (isAnimationStarted == false)
			{
				gameControllerScript.arrowScript.StartAnimation();
				isAnimationStarted = true;
				isAnimationStopped = false;
			}
		}
		else
		{
			userCanThrow = false;

			if (isAnimationStopped == false)
			{
				gameControllerScript.arrowScript.StopAnimation();
				isAnimationStarted = false;
				isAnimationStopped = true;
			}
			
			playerArrowDotColor.color = canNotThrowColor;
		}

		arrow.transform.rotation = Quaternion.Slerp(arrow.transform.rotation, _lookRotation, Time.deltaTime * rotationSpeed);		
	}
	
	
	
	void OnApplicationFocus(bool state)
	{
		if(state == false)
		{
			ResetControls();
		}
	}
	
	void OnApplicationPause(bool state)
	{
		if (state	== true)
		{
			ResetControls();
		}
	}
	
	private void ResetControls()
	{
		// userCanThrow is cleared before OnMouseReleaseEvent, so losing focus, pausing or a cancel
		// key never launches the ball.
		userCanThrow = false;
		userControl = false;
		input = false;
		OnMouseReleaseEvent();
	}
	
	private void OnMouseReleaseEvent()
	{
			arrow.gameObject.SetActive(false);
			playerArrowDotColor.color = canThrowColor;
			
			if (userCanThrow)
			{				
				commandToThrow = true;

				// The aim is spent, so a later tap without a drag does not throw along it again.
				userCanThrow = false;
				input = false;	
				userControl = false;
			}		
			else
			{
				// A release outside the allowed pitch brings back the score board instead of
				// throwing.
				gameControllerScript.uIScript.ActiveScoreBoard();
			}
			
			gameControllerScript.arrowScript.StopAnimation();
			isAnimationStarted = false;
			isAnimationStopped = true;
			
			// Rotation about z is left free so FixedUpdate's torque can spin the ball until the
			// next landing freezes it again.
			thisRigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
	}
	
}
