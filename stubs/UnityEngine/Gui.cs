// Stand-in for Unity: the camera, the GUI elements and the immediate-mode GUI that the scripts in src/ use.
// Nothing is drawn: the host reads what would be shown; see README.md.
namespace UnityEngine
{
	/// <summary>Orthographic, looking along +z from its transform's position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 10;

		/// <summary>The loaded scene's camera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var g in Host.objects)
					if (g.activeInHierarchy && !g.Root().kept && g.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * HalfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}

		/// <summary>The point's z is its distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
			return new Ray(w, new Vector3(0, 0, 1));
		}
	}

	public class GUIElement : Behaviour
	{
		/// <summary>The element's place on the screen, in pixels from the bottom-left.</summary>
		public virtual Rect screenRect { get { return new Rect(0, 0, 0, 0); } }
		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(new Vector2(screenPosition.x, screenPosition.y)); }
	}

	/// <summary>Stands at its pixelInset moved by its viewport position.</summary>
	public sealed class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public override Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(pixelInset.x + p.x * Screen.width, pixelInset.y + p.y * Screen.height, pixelInset.width, pixelInset.height);
			}
		}
	}

	/// <summary>Stands at its viewport position plus pixelOffset.</summary>
	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Font font;
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 pixelOffset;
		public override Rect screenRect
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y, 0, 0);
			}
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>Rects are measured from the top-left. Each control is recorded for the frame, for the host to print.</summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		/// <summary>True in the frame in which a touch ends inside the rect.</summary>
		public static bool Button(Rect position, string text)
		{
			Host.gui.Add(("button", text, position));
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch t = Input.GetTouch(i);
				if (t.phase == TouchPhase.Ended && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y))) return true;
			}
			return false;
		}
		public static void Box(Rect position, string text) { Host.gui.Add(("box", text, position)); }
		public static void Label(Rect position, string text) { Host.gui.Add(("label", text, position)); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.gui.Add(("label", text, position)); }
	}
}
