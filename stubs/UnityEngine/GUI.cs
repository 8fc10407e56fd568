// Stand-in for the Unity engine: input and the immediate GUI, only the members that src/ calls. Nothing is drawn:
// labels and boxes are recorded as the frame's screen, and controls answer the frame's click and typed text.
namespace UnityEngine
{
	public enum KeyCode { None, Backspace = 8, Escape = 27 }
	public enum TextAnchor { UpperCenter = 1, MiddleLeft = 3, MiddleCenter = 4 }
	public enum FontStyle { Normal, Bold }

	public static class Input
	{
		/// <summary>Pixels, origin bottom left.</summary>
		public static Vector3 mousePosition => new Vector3(Engine.mouse.x, Screen.height - Engine.mouse.y);
		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.press;
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && Engine.press;
		public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && Engine.release;
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public sealed class Event
	{
		/// <summary>GUI space, origin top left.</summary>
		public Vector2 mousePosition;
		public static Event current => new Event { mousePosition = Engine.mouse };
	}

	public sealed class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public Font font;
		public TextAnchor alignment;
		public FontStyle fontStyle;
		public bool wordWrap;
		public Vector2 contentOffset;

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			fontSize = other.fontSize;
			font = other.font;
			alignment = other.alignment;
			fontStyle = other.fontStyle;
			wordWrap = other.wordWrap;
			contentOffset = other.contentOffset;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>Stored only.</summary>
		public static Matrix4x4 matrix;
		/// <summary>The corner of the window being drawn; rects inside a window are relative to it.</summary>
		static Vector2 corner;
		static Rect? focus;

		static bool Clicked(Rect r) => Engine.press && r.Contains(Engine.mouse - corner);
		static void Show(Rect r, string text) => Engine.Drawn.Add((text, new Rect(r.x + corner.x, r.y + corner.y, r.width, r.height)));

		public static void Label(Rect position, string text, GUIStyle style) => Show(position, text);
		public static void Box(Rect position, string text, GUIStyle style) => Show(position, text);
		public static bool Button(Rect position, Texture2D image) => Clicked(position);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Show(position, text);
			return Clicked(position);
		}

		/// <summary>Takes keyboard focus on a click in its rect; while focused it adds the typed characters.</summary>
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			if (Clicked(position)) focus = position;
			else if (Engine.press && Equals(focus, position)) focus = null;
			if (Equals(focus, position))
			{
				text += Engine.typed;
				if (Engine.key == KeyCode.Backspace && text.Length > 0) text = text.Substring(0, text.Length - 1);
			}
			Show(position, text);
			return text;
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			Show(position, text);
			return Clicked(position) ? !value : value;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Show(clientRect, text);
			corner = new Vector2(clientRect.x, clientRect.y);
			func(id);
			corner = default;
			return clientRect;
		}

		/// <summary>Kept plain: the position comes back unchanged.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
		public static void EndScrollView() { }
	}
}
