// Stand-in of the Unity engine's UI (Image, Text), RectTransformUtility and the pointer events of
// EventSystems. The canvas is an overlay: one canvas unit is one screen pixel, and a UI object's
// position is counted from the middle of the screen.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>The screen point counted from the rectangle's centre.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 centre = rect.position;
			localPoint = new Vector2(screenPoint.x - 540f - centre.x, screenPoint.y - 960f - centre.y);
			return true;
		}
	}
}
