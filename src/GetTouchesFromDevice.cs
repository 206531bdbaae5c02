/*
 * Declares a public touch list; Update only checks whether any touches exist.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetTouchesFromDevice : MonoBehaviour
{
	public List<Touch> AllTouches = new List<Touch>();
	void Start()
	{

	}

	void Update()
	{
		if (Input.touchCount > 0)
		{
		}
	}
}
