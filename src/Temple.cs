using UnityEngine;

/// <summary>
/// Scene component with no behaviour of its own.
/// </summary>
public class Temple : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
