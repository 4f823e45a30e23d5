// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin): what OnGUI draws in a frame is kept as text.
using System.Text;

namespace UnityEngine
{
	public class GUISkin : Object { }

	public sealed class GUILayoutOption { }

	// A line a control, or a line a horizontal group; a button shows as [text], a text field as [text_].
	// The host names a control to click by the start of that text ("name#k": the k-th), and types
	// into the text field that was clicked.
	public static class GUI
	{
		static readonly StringBuilder pass = new StringBuilder();
		static string row;
		static int rows, matched, fields, focus = -1;

		public static GUISkin skin { get; set; }
		// The last frame's text; the control to click and the text to type in the next one.
		public static string shown { get; private set; }
		public static string click { get; set; }
		public static string typed { get; set; }

		public static void Label(Rect position, string text) { Add(text); }

		internal static void Reset() { shown = click = typed = null; focus = -1; }
		internal static void BeginPass() { pass.Clear(); rows = matched = fields = 0; }
		internal static void EndPass() { shown = pass.Length == 0 ? "" : "OnGUI\n" + pass; typed = null; }

		internal static void Add(string text)
		{
			if (rows > 0) row += (row.Length > 0 ? " " : "") + text;
			else pass.Append("  ").Append(text.Replace("\n", "\n  ")).Append('\n');
		}
		internal static void Row(bool begin)
		{
			if (begin && rows++ == 0) row = "";
			if (!begin && --rows == 0) Add(row);
		}

		internal static bool Clicked(string text)
		{
			if (click == null) return false;
			string[] name = click.Split('#');
			if (!text.StartsWith(name[0]) || matched++ != (name.Length > 1 ? int.Parse(name[1]) : 0)) return false;
			click = null;
			return true;
		}

		internal static string Field(string text)
		{
			int id = fields++;
			if (Clicked(text + "_")) focus = id;
			if (id == focus && typed != null) { text += typed; typed = null; }
			Add("[" + text + "_]");
			return text;
		}
	}

	// Areas, horizontals, verticals and scroll views are layout only.
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Add(text); }
		public static bool Button(string text, params GUILayoutOption[] options) { GUI.Add("[" + text + "]"); return GUI.Clicked(text); }
		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { GUI.Row(true); }
		public static void EndHorizontal() { GUI.Row(false); }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}
}
