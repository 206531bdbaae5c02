/*
 * Turns touches on UI buttons into steering. Each frame both axes are first reset to zero, then
 * every touch is raycast against this canvas's GraphicRaycaster, and each hit object's tag sets
 * throttle or steering through GameManager. Releasing a button therefore stops its input on the
 * next frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GraphicsRaycast : MonoBehaviour
{
	GraphicRaycaster Caster;
	GameManager manager;

	List<RaycastResult> result = new List<RaycastResult>();
	PointerEventData point = new PointerEventData(null);

	void Start()
	{
		manager = FindObjectOfType<GameManager>();
		Caster = GetComponent<GraphicRaycaster>();
	}

	void Update()
	{
		result.Clear();
		Debug.Log("Cleared");
		manager.sethorizontal(0);
		manager.setvertical(0);
		if (Input.touchCount > 0)
		{
			foreach (var u in Input.touches)
			{
				Raycast(u.position);
			}
		}
	}

	void Raycast(Vector2 pos)
	{
		point.position = pos;
		Caster.Raycast(point, result);
		if (result.Count <= 0)
		{
			return;
		}
		foreach (RaycastResult r in result)
		{
			Debug.Log(r.gameObject.name);
			SetValues(r.gameObject);
		}
	}
	void SetValues(GameObject obj)
	{
		// Tags outside the four cases are ignored; when several hits touch the same axis, the last
		// one applied wins.
		switch (obj.tag)
		{
			case "Forward":
				manager.setvertical(1);
				break;
			case "Back":
				manager.setvertical(-1);
				break;
			case "Left":
				manager.sethorizontal(-1);
				break;
			case "Right":
				manager.sethorizontal(1);
				break;
		}
	}
}
