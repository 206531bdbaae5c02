using UnityEngine;

public class unlockall : MonoBehaviour
{
	// Passes the level locks when set; nothing in the game sets it.
	public static bool unlocked;
}
