/*
 * Drives the top of a platform: an Animator integer set from platformId picks its look. Breakable
 * tops crack in steps after the player lands, then play the break state and disable the collider.
 * OnEnable resets the animation and the cracks, so a reused platform starts whole.
 */
using UnityEngine;
using System.Collections;

public class PlatformUpperPartScript : MonoBehaviour 
{
	public bool isBreakable;
	public Animator spriteAnimator;
	public GameObject platformCollider;
	public int platformId;
	
	private GameControllerScript gameControllerScript;
	public GameObject[] crackArray;
	private int crackArrayLength;
	private int breakTimeInSeconds = 6;
	
	// Use this for initialization
	void Start () 
	{
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
		
		// OnEnable runs before Start on the first enable, while this length is still 0 and
		// ResetCracks does nothing, so Start repeats both calls.
		crackArrayLength = crackArray.Length;
		
		SetAnimation(platformId);	
		ResetCracks();
	}

	void OnEnable()
	{
		SetAnimation(platformId);
		ResetCracks();
	}
	
	private void SetAnimation(int id)
	{
		spriteAnimator.SetInteger("Effect", id);
		
	}
	
	void OnCollisionEnter(Collision col)
	{
		if (col.collider.tag == "Player" && this.isBreakable == true)
		{
			StartCoroutine(WaitAndBreakPlatform());
		}
	}
	
	IEnumerator WaitAndBreakPlatform()
	{
		int indexOfCrackArray = 0;
		
		// The loop runs at i = 0, 2 and 4 and waits 2 seconds each time, so the break comes 6
		// seconds after landing and crackArray needs three or more entries.
		for (int i = 0; i < breakTimeInSeconds; i += 2)
		{
			if (crackArray[indexOfCrackArray] != null)
			{
				// Outside GameRunning a step shows no crack, and the index stays the same for the
				// next step.
				if (gameControllerScript.gameManager.gameState == GameManager.GameState.GameRunning)
				{
					crackArray[indexOfCrackArray].SetActive(true);
					gameControllerScript.audioManagerScript.PlayPlatformCrackEffect();
					indexOfCrackArray++;
				}
			}
			
			yield return new WaitForSeconds(2.0f);
		}
		
		if (gameControllerScript.gameManager.gameState == GameManager.GameState.GameRunning)
		{
			BreakPlatform();
		}
	}
	
	private void BreakPlatform()
	{
		ResetCracks();
		SetAnimation(4);	
		
		platformCollider.gameObject.SetActive(false);
		
		
		gameControllerScript.audioManagerScript.PlayPlatformBreak();
	}
	
	public void ResetAnimation()
	{
		SetAnimation(platformId);	
	}
	
	public void ResetCracks()
	{
		for (int i = 0; i < crackArrayLength; i++)
		{
			crackArray[i].SetActive(false);
		}
	}
}
