// Stand-in for the Unity engine's UI and event system (assembly UnityEngine): the engine is not
// rebuilt here. Nothing is drawn; each Graphic has a screen rectangle that the scene sets, and the
// raycaster finds the active Graphics under a pointer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class CanvasRenderer
	{
		public float GetAlpha()
		{
			return 1;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Rect rect;
		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class GraphicRaycaster : Component
	{
		/// <summary>Appends every active Graphic under this object whose rect holds the pointer.</summary>
		public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Collect(transform, eventData.position, resultAppendList);
		}

		static void Collect(Transform t, Vector2 position, List<RaycastResult> results)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			if (t.gameObject.GetComponents<Graphic>().Any(g => g.rect.Contains(position)))
				results.Add(new RaycastResult { gameObject = t.gameObject });
			for (int i = 0; i < t.childCount; i++)
				Collect(t.GetChild(i), position, results);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Component
	{
	}

	public class PointerEventData
	{
		public Vector2 position;

		public PointerEventData(EventSystem eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}
}
