using UnityEngine;

/// <summary>
/// Holds a reference to its ceiling piece; no behaviour of its own.
/// </summary>
public class CeilingEndPointScript : MonoBehaviour {
	public GameObject thisCeiling;
	// Use this for initialization
	void Start () {
	
	}
}
