using UnityEngine;

public class VerifySolvizoGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    // Closes the app when the signature check fails.
	    if(!SignatureVerify.IsCorrect())
	        Application.Quit();
	}
	
}
