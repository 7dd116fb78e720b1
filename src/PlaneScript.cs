using UnityEngine;

public class PlaneScript : MonoBehaviour 
{
	public float rotateSpeed = 1.0f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// PingPong keeps the z angle swinging between 0 and 1 degree.
		transform.rotation = Quaternion.Euler(0, 0, Mathf.PingPong(Time.time * rotateSpeed, 1));
	}
}
