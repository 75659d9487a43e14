using UnityEngine;

public class InsufficientPopup : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void onOkPressed()
    {
        // Closes the insufficient-funds popup made by ActionController.
        Destroy(this.gameObject);
    }
}
