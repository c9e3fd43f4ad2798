// Stands in for Unity's engine (UnityEngine): the pointer and drag handlers of UnityEngine.EventSystems.
// There is no event system: the host sends presses through Engine.Pointer.

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class PointerEventData
	{
		public Vector2 position;
		public RaycastResult pointerCurrentRaycast;
	}
}

namespace UnityEngine
{
	using UnityEngine.EventSystems;

	public static partial class Engine
	{
		static PointerEventData pointerData;   // one pointer; its data lives from press to release, as handlers may keep it
		static bool dragging;                  // a drag begins at the first move after the press

		// Sends a press ("down"), a drag ("move") or a release ("up") at a screen position to the
		// pointer and drag handlers of the target's enabled components, as the event system does.
		public static void Pointer(GameObject target, string phase, Vector2 position)
		{
			if (phase == "down" || pointerData == null) pointerData = new PointerEventData();
			PointerEventData data = pointerData;
			data.position = position;
			data.pointerCurrentRaycast.gameObject = target;
			bool began = dragging;
			dragging = phase == "move";
			if (phase == "down") Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			if (phase == "move" && !began) Send<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
			if (phase == "move") Send<IDragHandler>(target, h => h.OnDrag(data));
			if (phase == "up" && began) Send<IEndDragHandler>(target, h => h.OnEndDrag(data));
			if (phase == "up") Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
		}

		static void Send<T>(GameObject target, System.Action<T> call)
		{
			foreach (Component c in target.GetComponents<Component>())
				if (c is T handler && !(c is Behaviour b && !b.enabled)) call(handler);
		}
	}
}
