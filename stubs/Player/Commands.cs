// Player stand-in (the Unity player's input and screen): the typed commands click, drag, type, key,
// gui, wait, show and quit. Input reaches the game as NGUI's UICamera and Unity's Input deliver it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
	public static class Commands
	{
		/// <summary>Runs one command line; each command runs at least one frame. Returns false after quit.</summary>
		public static bool Run(Host h, string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) return true;
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp);
			string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			List<string> args = Split(rest);
			switch (cmd)
			{
			case "click":
				GameObject go = Find(h, Unquote(rest));
				if (go != null && Touchable(h, go)) Click(h, go); else h.Frame();
				break;
			case "drag":
				List<GameObject> path = args.Select(a => Find(h, a)).ToList();
				if (path.Count >= 2 && path.All(g => g != null) && Touchable(h, path[0])) Drag(h, path); else { if (path.Count < 2) h.Err.WriteLine("drag NAME TARGET"); h.Frame(); }
				break;
			case "type":
				GameObject field = args.Count > 0 ? Find(h, args[0]) : null;
				if (field != null)
				{
					UILabel label = field.GetComponent<UILabel>() ?? field.GetComponentInChildren<UILabel>();
					if (label != null) label.text = Unquote(rest.Substring(First(rest).Length).Trim());
					else h.Err.WriteLine("no label in " + args[0]);
				}
				h.Frame();
				break;
			case "key":
				if (Enum.TryParse(rest, true, out KeyCode key)) Engine.KeysDown.Add(key); else h.Err.WriteLine("no key " + rest);
				h.Frame();
				break;
			case "gui":
				Engine.GuiClicks.Add(Unquote(rest).Replace("\\n", "\n"));
				h.Frame();
				break;
			case "wait":
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) h.Wait(seconds);
				else { h.Err.WriteLine("wait SECONDS"); h.Frame(); }
				break;
			case "show":
				Show(h, rest.Length == 0 ? null : Find(h, Unquote(rest)), rest.Length > 0);
				h.Frame();
				break;
			case "quit":
				h.Quit();
				return false;
			default:
				h.Err.WriteLine("unknown command: " + cmd + " (click, drag, type, key, gui, wait, show, quit)");
				h.Frame();
				break;
			}
			return true;
		}

		/// <summary>An active object by name or "Parent/Child" path, as GameObject.Find finds it; "NAME#N" is the N-th match in hierarchy order.</summary>
		static GameObject Find(Host h, string name)
		{
			Match m = Regex.Match(name, @"^(.+)#(\d{1,9})$");
			GameObject go = !m.Success ? GameObject.Find(name) : Engine.AllObjects.Where(g => g.transform.parent == null && g.activeInHierarchy)
				.SelectMany(r => r.GetComponentsInChildren<Transform>(false)).Select(t => t.gameObject)
				.Where(g => PathOf(g) == m.Groups[1].Value || PathOf(g).EndsWith("/" + m.Groups[1].Value)).ElementAtOrDefault(int.Parse(m.Groups[2].Value) - 1);
			if (go == null) h.Err.WriteLine("no active object " + name);
			return go;
		}

		/// <summary>NGUI's UICamera (and Unity's OnMouseDown) reach only an object whose own collider is enabled.</summary>
		static bool Touchable(Host h, GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			if (c != null && c.enabled) return true;
			h.Err.WriteLine("no enabled collider on " + PathOf(go));
			return false;
		}

		static void Point(GameObject go)
		{
			Vector3 p = go.transform.position;
			Engine.PointerPosition = p;
			UICamera.currentTouch.pos = new Vector2(p.x, p.y);
		}

		static bool Has(GameObject go, string method)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			return go.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethods(all).Any(m => m.Name == method));
		}

		/// <summary>A press and release on the object: OnMouseDown/Up where it has them, otherwise NGUI's OnPress and OnClick.</summary>
		static void Click(Host h, GameObject go)
		{
			Point(go);
			bool mouse = Has(go, "OnMouseDown") || Has(go, "OnMouseUp");
			Engine.PointerHeld = true;
			go.SendMessage(mouse ? "OnMouseDown" : "OnPress", mouse ? null : (object)true, SendMessageOptions.DontRequireReceiver);
			h.Frame();
			Engine.PointerHeld = false;
			if (mouse) go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			else
			{
				go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
			h.Frame();
		}

		/// <summary>Press on the first object, move over each target in turn (OnDrag and a frame each), release.</summary>
		static void Drag(Host h, List<GameObject> path)
		{
			GameObject src = path[0];
			Point(src);
			Engine.PointerHeld = true;
			src.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			h.Frame();
			Vector3 last = src.transform.position;
			foreach (GameObject target in path.Skip(1))
			{
				Point(target);
				Vector3 p = target.transform.position;
				// Over the pressed object itself the pointer is held still: no OnDrag (a long press).
				if (src != null && target != src) src.SendMessage("OnDrag", new Vector2(p.x - last.x, p.y - last.y), SendMessageOptions.DontRequireReceiver);
				last = p;
				h.Frame();
			}
			Engine.PointerHeld = false;
			if (src != null) src.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			h.Frame();
		}

		/// <summary>The renderer's stand-in: the enabled labels' texts and sprites' names under root (or everywhere).</summary>
		static void Show(Host h, GameObject root, bool rootAsked)
		{
			if (rootAsked && root == null) return;
			IEnumerable<GameObject> objects = root != null
				? root.GetComponentsInChildren<Transform>(false).Select(t => t.gameObject)
				: Engine.AllObjects.Where(g => g.activeInHierarchy);
			foreach (GameObject go in objects)
			{
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
					h.Out.WriteLine(PathOf(go) + " = \"" + label.text.Replace("\n", "\\n") + "\"");
				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
					h.Out.WriteLine(PathOf(go) + " [" + sprite.spriteName + "]");
			}
		}

		public static string PathOf(GameObject go)
		{
			var sb = new StringBuilder(go.name);
			for (Transform t = go.transform.parent; t != null; t = t.parent) sb.Insert(0, t.name + "/");
			return sb.ToString();
		}

		/// <summary>Splits on spaces; "double quotes" keep a name with spaces together.</summary>
		static List<string> Split(string s)
		{
			var list = new List<string>();
			for (int i = 0; i < s.Length;)
			{
				if (s[i] == ' ') { i++; continue; }
				string q = First(s.Substring(i));
				list.Add(Unquote(q));
				i += q.Length;
			}
			return list;
		}

		/// <summary>The first token of s as written (with its quotes).</summary>
		static string First(string s)
		{
			if (s.StartsWith("\""))
			{
				int end = s.IndexOf('"', 1);
				return end < 0 ? s : s.Substring(0, end + 1);
			}
			int sp = s.IndexOf(' ');
			return sp < 0 ? s : s.Substring(0, sp);
		}

		static string Unquote(string s)
		{
			return s.Length >= 2 && s.StartsWith("\"") && s.EndsWith("\"") ? s.Substring(1, s.Length - 2) : s;
		}
	}
}
