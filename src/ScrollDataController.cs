/*
 * Holds an inspector-filled list of logo objects paired with price strings; nothing in this class
 * reads or changes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollDataController : MonoBehaviour
{
    [System.Serializable]
    public class ObjectContainer
    {
        public GameObject logo;
        public string price;
    }
    public List<ObjectContainer> ObjectContainerList = new List<ObjectContainer>(); 

	// Use this for initialization
	void Start () {
	
	}

}
