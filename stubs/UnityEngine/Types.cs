// Stand-in for Unity's attributes, enums and immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin...):
// the GUI draws nothing; a button answers true once when Engine.GuiClicks holds its text.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
		public AddComponentMenu(string menuName, int order) { }
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
		public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
	}
	public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum Space { World = 0, Self = 1 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23 }
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German,
		Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
		SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum LightType { Spot, Directional, Point, Area }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36,
		Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64, LeftBracket = 91, Backslash = 92, RightBracket = 93,
		Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
	}

	// ---------- IMGUI ----------

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap, richText, stretchWidth = true, stretchHeight;
		public float fixedWidth, fixedHeight;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState(),
			onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
		public RectOffset margin = new RectOffset(), padding = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();
		public ImagePosition imagePosition;
		public Vector2 contentOffset;
		public GUIStyle() { }
		/// <summary>
		/// Only the fields copied below carry over, and of the eight state sets only normal;
		/// stretch flags, margins, padding, content offset and the other states keep their
		/// defaults, whereas Unity's copy constructor copies the whole style.
		/// </summary>
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name; fontSize = other.fontSize; fontStyle = other.fontStyle; font = other.font; alignment = other.alignment;
			wordWrap = other.wordWrap; richText = other.richText; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
		}
		public static GUIStyle none { get { return new GUIStyle(); } }
		/// <summary>
		/// Size is a fixed 8 units per character by 20 high, so "Play" gives (32, 20); Unity
		/// measures the text with the style's font, size and padding.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content?.text?.Length ?? 0) * 8f, 20f); }
		/// <summary>
		/// The width is ignored and the height is always 20; Unity wraps the content to the given
		/// width and measures the result.
		/// </summary>
		public float CalcHeight(GUIContent content, float width) { return 20f; }
		/// <summary>
		/// A new, empty style with only the name set comes back here; Unity looks the name up in
		/// the current GUI.skin and reports an error if no style has that name.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), button = new GUIStyle(),
			toggle = new GUIStyle(), window = new GUIStyle(), horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle(),
			verticalSlider = new GUIStyle(), verticalSliderThumb = new GUIStyle(), horizontalScrollbar = new GUIStyle(), verticalScrollbar = new GUIStyle(),
			scrollView = new GUIStyle();
		/// <summary>
		/// A new default style is made on every call instead of one held by the skin, so changes
		/// made to it are lost; Unity returns the skin's own style of that name.
		/// </summary>
		public GUIStyle GetStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public sealed class GUILayoutOption
	{
		internal string kind;
		internal object value;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static string tooltip { get; set; } = "";
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static bool Clicked(string text)
		{
			if (text == null) return false;
			return Engine.GuiClicks.Remove(text);
		}

		public static void Label(Rect r, string text) { }
		public static void Label(Rect r, string text, GUIStyle style) { }
		public static void Label(Rect r, GUIContent content) { }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { }
		public static void Label(Rect r, Texture image) { }
		public static void Box(Rect r, string text) { }
		public static void Box(Rect r, string text, GUIStyle style) { }
		public static void Box(Rect r, GUIContent content) { }
		public static void DrawTexture(Rect r, Texture image) { }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { }
		public static bool Button(Rect r, string text) { return Clicked(text); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(text); }
		public static bool Button(Rect r, GUIContent content) { return Clicked(content?.text); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Clicked(content?.text); }
		/// <summary>
		/// A texture button has no text to look up in Engine.GuiClicks, so it never reports a
		/// click, unlike a clicked Unity button.
		/// </summary>
		public static bool Button(Rect r, Texture image) { return false; }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return false; }
		/// <summary>
		/// Like Button, this answers true once per queued text; Unity's repeat button answers true
		/// on every frame while it is held down.
		/// </summary>
		public static bool RepeatButton(Rect r, string text) { return Clicked(text); }
		/// <summary>
		/// The value comes back unchanged because nothing here reads Engine.GuiClicks, so a toggle
		/// never flips, as a clicked Unity toggle does.
		/// </summary>
		public static bool Toggle(Rect r, bool value, string text) { return value; }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style) { return value; }
		public static string TextField(Rect r, string text) { return text; }
		public static string TextField(Rect r, string text, GUIStyle style) { return text; }
		public static string TextField(Rect r, string text, int maxLength) { return text; }
		public static string TextArea(Rect r, string text) { return text; }
		public static string TextArea(Rect r, string text, GUIStyle style) { return text; }
		public static float HorizontalSlider(Rect r, float value, float left, float right) { return value; }
		public static float VerticalSlider(Rect r, float value, float top, float bottom) { return value; }
		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) { return Grid(selected, texts); }
		public static int Toolbar(Rect r, int selected, string[] texts) { return Grid(selected, texts); }
		internal static int Grid(int selected, string[] texts)
		{
			if (texts != null) for (int i = 0; i < texts.Length; i++) if (Clicked(texts[i])) return i;
			return selected;
		}
		/// <summary>
		/// The window function runs at once, inside this call, and the rectangle comes back
		/// unchanged; Unity runs window functions in its own window pass and returns the rectangle
		/// as moved by dragging.
		/// </summary>
		public static Rect Window(int id, Rect r, WindowFunction func, string title) { func?.Invoke(id); return r; }
		public static Rect Window(int id, Rect r, WindowFunction func, string title, GUIStyle style) { func?.Invoke(id); return r; }
		public static Rect Window(int id, Rect r, WindowFunction func, GUIContent title) { func?.Invoke(id); return r; }
		public static Rect ModalWindow(int id, Rect r, WindowFunction func, string title) { func?.Invoke(id); return r; }
		public static Rect ModalWindow(int id, Rect r, WindowFunction func, string title, GUIStyle style) { func?.Invoke(id); return r; }
		public static Rect ModalWindow(int id, Rect r, WindowFunction func, GUIContent content) { func?.Invoke(id); return r; }
		public static void DragWindow() { }
		public static void DragWindow(Rect r) { }
		public static void BeginGroup(Rect r) { }
		public static void EndGroup() { }
		/// <summary>
		/// The scroll position comes back unchanged, so content never scrolls here as it does under
		/// Unity's scroll bars.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scroll, Rect view) { return scroll; }
		public static void EndScrollView() { }
		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
		public static void FocusWindow(int id) { }
		public static void BringWindowToFront(int id) { }
	}

	public static class GUILayout
	{
		static GUILayoutOption Opt(string kind, object v) { return new GUILayoutOption { kind = kind, value = v }; }
		public static GUILayoutOption Width(float w) { return Opt("Width", w); }
		public static GUILayoutOption Height(float h) { return Opt("Height", h); }
		public static GUILayoutOption MinWidth(float w) { return Opt("MinWidth", w); }
		public static GUILayoutOption MinHeight(float h) { return Opt("MinHeight", h); }
		public static GUILayoutOption MaxWidth(float w) { return Opt("MaxWidth", w); }
		public static GUILayoutOption MaxHeight(float h) { return Opt("MaxHeight", h); }
		public static GUILayoutOption ExpandWidth(bool e) { return Opt("ExpandWidth", e); }
		public static GUILayoutOption ExpandHeight(bool e) { return Opt("ExpandHeight", e); }

		public static void Label(string text, params GUILayoutOption[] o) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] o) { }
		public static void Label(GUIContent content, params GUILayoutOption[] o) { }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { }
		public static void Label(Texture image, params GUILayoutOption[] o) { }
		public static void Box(string text, params GUILayoutOption[] o) { }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] o) { }
		public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Clicked(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] o) { return GUI.Clicked(text); }
		public static bool Button(GUIContent content, params GUILayoutOption[] o) { return GUI.Clicked(content?.text); }
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] o) { return GUI.Clicked(content?.text); }
		public static bool Button(Texture image, params GUILayoutOption[] o) { return false; }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] o) { return false; }
		public static bool RepeatButton(string text, params GUILayoutOption[] o) { return GUI.Clicked(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] o) { return value; }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] o) { return value; }
		public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] o) { return value; }
		public static string TextField(string text, params GUILayoutOption[] o) { return text; }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] o) { return text; }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] o) { return text; }
		public static string TextArea(string text, params GUILayoutOption[] o) { return text; }
		public static string TextArea(string text, GUIStyle style, params GUILayoutOption[] o) { return text; }
		public static string PasswordField(string text, char mask, params GUILayoutOption[] o) { return text; }
		public static float HorizontalSlider(float value, float left, float right, params GUILayoutOption[] o) { return value; }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] o) { return GUI.Grid(selected, texts); }
		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] o) { return GUI.Grid(selected, texts); }
		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] o) { return GUI.Grid(selected, texts); }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] o) { }
		public static void BeginHorizontal(string style, params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] o) { }
		public static void BeginVertical(string style, params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, string text) { }
		public static void BeginArea(Rect r, GUIStyle style) { }
		public static void BeginArea(Rect r, string text, GUIStyle style) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scroll, params GUILayoutOption[] o) { return scroll; }
		public static Vector2 BeginScrollView(Vector2 scroll, GUIStyle style, params GUILayoutOption[] o) { return scroll; }
		public static Vector2 BeginScrollView(Vector2 scroll, bool alwaysH, bool alwaysV, params GUILayoutOption[] o) { return scroll; }
		public static Vector2 BeginScrollView(Vector2 scroll, GUIStyle h, GUIStyle v, params GUILayoutOption[] o) { return scroll; }
		public static void EndScrollView() { }
		public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, params GUILayoutOption[] o) { func?.Invoke(id); return r; }
		public static Rect Window(int id, Rect r, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] o) { func?.Invoke(id); return r; }
		public static Rect Window(int id, Rect r, GUI.WindowFunction func, GUIContent content, params GUILayoutOption[] o) { func?.Invoke(id); return r; }
	}

	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 }; } }
		/// <summary>
		/// Rotation q is ignored: the matrix holds only the translation and the scale on its
		/// diagonal, where Unity's TRS also applies the rotation.
		/// </summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { var m = identity; m.m03 = pos.x; m.m13 = pos.y; m.m23 = pos.z; m.m00 = s.x; m.m11 = s.y; m.m22 = s.z; return m; }
		public Vector3 MultiplyPoint(Vector3 p) { return new Vector3(m00 * p.x + m01 * p.y + m02 * p.z + m03, m10 * p.x + m11 * p.y + m12 * p.z + m13, m20 * p.x + m21 * p.y + m22 * p.z + m23); }
		public Vector3 MultiplyPoint3x4(Vector3 p) { return MultiplyPoint(p); }
		public Vector3 MultiplyVector(Vector3 v) { return new Vector3(m00 * v.x + m01 * v.y + m02 * v.z, m10 * v.x + m11 * v.y + m12 * v.z, m20 * v.x + m21 * v.y + m22 * v.z); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawCube(Vector3 c, Vector3 s) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawSphere(Vector3 c, float r) { }
		public static void DrawIcon(Vector3 c, string name) { }
		public static void DrawIcon(Vector3 c, string name, bool allowScaling) { }
	}
}
