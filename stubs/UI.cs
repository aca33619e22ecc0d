// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): UI graphics, pointer events and scene loading. A screen point
// falls on a rect at its position, taken as its pivot in screen space.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		// A UI object's transform is a RectTransform; one made as a plain object gets one here.
		public RectTransform rectTransform
		{
			get {
				if (!(gameObject.transform is RectTransform)) {
					Transform old = gameObject.transform;
					RectTransform rect = new RectTransform { gameObject = gameObject, position = old.position, rotation = old.rotation, localScale = old.localScale };
					rect.parent = old.parent;
					foreach (Transform child in old.children.ToArray ())
						child.parent = rect;
					old.parent = null;
					gameObject.components [gameObject.components.IndexOf (old)] = rect;
					gameObject.transform = rect;
				}
				return (RectTransform)gameObject.transform;
			}
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IDragHandler
	{
		void OnDrag (PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// Ends the current scene: its objects are destroyed at the end of the frame.
		public static void LoadScene (string sceneName)
		{
			Engine.LoadScene (sceneName);
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { name = Engine.activeScene };
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The scripts import this namespace and call nothing in it.
	internal static class Social
	{
	}
}
