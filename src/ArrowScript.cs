/*
 * Shows an aiming arrow as a row of dot renderers, with the number of visible dots set by the game
 * level, and can run a two-dot highlight that travels along the row. SetDots picks the count and
 * ManageArrow applies it when the object starts or is re-enabled. Other scripts then hide or show
 * single dots by 1-based id and start or stop the highlight coroutine. Disabling the object stops
 * the highlight and restores every dot's material.
 */
using UnityEngine;
using System.Collections;

public class ArrowScript : MonoBehaviour {

	public MeshRenderer[] arrowDotsMeshRenderArray;
	public int numberOfDotsInMediumLevel;
	public int numberOfDotsInHardLevel;
	public int numberOfDotsInVeryHardLevel;
	private int numberOfDotsInEasyLevel;
	private int arrowDotsMeshRenderArrayLength;
	private GameControllerScript gameControllerScript;
	public Material playerArrowDotColor;
	public Material arrowLineAnimationColor;
	public float animationSpeed;

	// Use this for initialization
	void Start () {
		arrowDotsMeshRenderArrayLength = arrowDotsMeshRenderArray.Length;
		numberOfDotsInEasyLevel = arrowDotsMeshRenderArray.Length;
		gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
		SetDots ();
	}

	void OnEnable () {
		// On the first enable this runs before Start, while the cached length is still zero, so
		// ManageArrow does nothing until Start repeats the call.
		numberOfDotsInEasyLevel = arrowDotsMeshRenderArray.Length;
		gameControllerScript = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameControllerScript> ();
		SetDots ();
	}

	void OnDisable () {

		StopAnimation ();
	}

	void SetDots () {
		// Levels at or below Easy show every dot; a level past VeryHard changes nothing.
		if (gameControllerScript.gameManager.gameLevel <= GameManager.GameLevel.Easy) {
			ManageArrow (numberOfDotsInEasyLevel);
		} else if (gameControllerScript.gameManager.gameLevel == GameManager.GameLevel.Medium) {
			ManageArrow (numberOfDotsInMediumLevel);
		} else if (gameControllerScript.gameManager.gameLevel == GameManager.GameLevel.Hard) {
			ManageArrow (numberOfDotsInHardLevel);
		} else if (gameControllerScript.gameManager.gameLevel == GameManager.GameLevel.VeryHard) {
			ManageArrow (numberOfDotsInVeryHardLevel);
		}
	}

	void ManageArrow (int numberOfDots) {
		for (int i = 0; i < arrowDotsMeshRenderArrayLength; i++) {
			if (i < numberOfDots) {
				arrowDotsMeshRenderArray [i].gameObject.SetActive (true);
			} else {
				arrowDotsMeshRenderArray [i].gameObject.SetActive (false);
			}
		}
	}

	public void DeactivateArrowDotsAfterMe (int dotId) {
		// Hides renderers from dot dotId to the end and leaves their objects active; dotId is
		// 1-based, so 3 means index 2.
		for (int i = dotId - 1; i < arrowDotsMeshRenderArrayLength; i++) {
			arrowDotsMeshRenderArray [i].enabled = false;
		}
	}

	public void ActivateArrowDotsAfterMe (int dotId) {
		for (int i = dotId - 1; i < arrowDotsMeshRenderArrayLength; i++) {
			arrowDotsMeshRenderArray [i].enabled = true;
		}
	}

	public void ActivateDeactivateMe (int dotId, bool activateMe) {
		arrowDotsMeshRenderArray [dotId - 1].enabled = activateMe;
	}

	IEnumerator SetAnimation () {
		int upperIndex = 2;
		while (upperIndex < arrowDotsMeshRenderArrayLength) {
			yield return new WaitForSeconds (animationSpeed);
			// A hidden or last dot ends the sweep: the lit pair is restored and upperIndex goes to
			// 0, then 1 after the increment, so the next tick lights indices 0 and 1 and the loop
			// never exits on its own.
			if (!arrowDotsMeshRenderArray [upperIndex].enabled || upperIndex == arrowDotsMeshRenderArrayLength - 1) {
				arrowDotsMeshRenderArray [upperIndex - 2].material = playerArrowDotColor;
				arrowDotsMeshRenderArray [upperIndex - 1].material = playerArrowDotColor;
				upperIndex = 0;
			} else {
				// Guards against index -1 when upperIndex is 1.
				if (upperIndex - 1 > 0) {
					arrowDotsMeshRenderArray [upperIndex - 2].material = playerArrowDotColor;
				}
				arrowDotsMeshRenderArray [upperIndex - 1].material = arrowLineAnimationColor;
				arrowDotsMeshRenderArray [upperIndex].material = arrowLineAnimationColor;
			}
			upperIndex++;
		}
	}

	void ResetAnimation () {
		for (int i = 0; i < arrowDotsMeshRenderArrayLength; i++) {
			arrowDotsMeshRenderArray [i].material = playerArrowDotColor;
		}
	}

	public void StopAnimation () {
		// Stopping by name works because StartAnimation also starts the coroutine by its string
		// name.
		StopCoroutine ("SetAnimation");
		ResetAnimation ();
	}

	public void StartAnimation () {
		StartCoroutine ("SetAnimation");
	}
}
