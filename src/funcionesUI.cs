using UnityEngine;

public class funcionesUI : MonoBehaviour
{
	// The developer page that the "more games" buttons open.
	public static string moregamesUrl = "https://play.google.com/store/apps/developer?id=Example+Studio";
}
