using UnityEngine;

public class Never_Sleep : MonoBehaviour {
 
	// Use this for initialization


	void Start () {

		// -1 keeps the screen awake.
		Screen.sleepTimeout = -1;


	}



}
