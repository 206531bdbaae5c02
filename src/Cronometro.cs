using UnityEngine;

/// <summary>
/// Race time: counts from 0 while the countdown is over and the race not finished.
/// </summary>
public class Cronometro : MonoBehaviour
{
	public static float tiempo;

	void Start()
	{
		tiempo = 0;
	}

	void Update()
	{
		if (GameManager.count <= 0 && !GameManager.finish)
			tiempo += Time.deltaTime;
	}
}
