using UnityEngine;

public class Obj_Rotate : MonoBehaviour {

	public float speed;
	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so speed is degrees per second about the Y axis.
		transform.Rotate (0, speed * Time.deltaTime, 0);
	}
}
