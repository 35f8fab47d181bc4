using UnityEngine;

/// <summary>
/// Has no behaviour; GameController only keeps an array of it.
/// </summary>
public class Location : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
