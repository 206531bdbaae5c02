using UnityEngine;

public class Never_Sleep : MonoBehaviour {
 
	// Use this for initialization


	void Start () {

		Screen.sleepTimeout = SleepTimeout.NeverSleep;


	}



}
