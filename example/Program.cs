// The start: loads the game's scene and reads typed commands from standard input, one a line:
//   click Type.Method [arg]   a button: the public method on the active component of that type
//                             (a returned value is printed)
//   wait SECONDS              runs frames for that much game time
//   touch X / touch           holds a touch at screen x, or lifts it
//   key K                     holds key K down for one frame
//   trigger Type              the plane enters that object's trigger
//   screen                    prints every active Text as "object: text"
//   show Type                 prints that component's public fields and its transform; an object
//                             not active in the hierarchy prints with " (hidden)"
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main () {
		GameScene.Load ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			try {
				Run (words);
			} catch (Exception e) {
				Console.WriteLine ("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
	}

	static void Run (string[] words) {
		switch (words [0]) {
		case "click":
			string[] parts = words [1].Split ('.');
			Component target = Active (parts [0]);
			MethodInfo method = target.GetType ().GetMethod (parts [1]);
			object[] args = method.GetParameters ().Select ((p, i) => words.Length > 2 + i ? Convert.ChangeType (words [2 + i], p.ParameterType) : null).ToArray ();
			object result = method.Invoke (target, args);
			if (method.ReturnType != typeof (void)) {
				Console.WriteLine (Format (result));
			}
			break;
		case "wait":
			Engine.Run (float.Parse (words [1]));
			break;
		case "touch":
			Input.touches.Clear ();
			if (words.Length > 1) {
				Input.touches.Add (new Touch { position = new Vector2 (float.Parse (words [1]), 0f) });
			}
			break;
		case "key":
			Input.keysDown.Add (Enum.Parse<KeyCode> (words [1]));
			Engine.Frame ();
			break;
		case "trigger":
			Engine.Trigger (Active (words [1]).gameObject, GameScene.plane.GetComponent<Collider> ());
			break;
		case "screen":
			foreach (Text text in Engine.FindAll<Text> ().Where (t => t.enabled && t.gameObject.activeInHierarchy)) {
				Console.WriteLine (text.name + ": " + text.text);
			}
			break;
		case "show":
			Component shown = Active (words [1]);
			Console.WriteLine (shown.GetType ().Name + " on " + shown.name + ":");
			foreach (FieldInfo f in shown.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				Console.WriteLine ("  " + f.Name + " = " + Format (f.GetValue (shown)));
			}
			foreach (PropertyInfo p in shown.GetType ().GetProperties (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
				Console.WriteLine ("  " + p.Name + " = " + Format (p.GetValue (shown)));
			}
			Transform t = shown.transform;
			Console.WriteLine ("  transform: localPosition " + t.localPosition + ", localEulerAngles " + t.localEulerAngles + ", localScale " + t.localScale);
			break;
		default:
			Console.WriteLine ("unknown command: " + words [0]);
			break;
		}
	}

	/// <summary>The first component of that type on an active object, else the first at all.</summary>
	static Component Active (string typeName) {
		Type type = typeof (GameManager).Assembly.GetType (typeName) ?? typeof (Component).Assembly.GetType ("UnityEngine." + typeName) ?? typeof (Text).Assembly.GetType ("UnityEngine.UI." + typeName);
		var all = Engine.FindAll<Component> ().Where (c => type.IsInstanceOfType (c)).ToList ();
		return all.FirstOrDefault (c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault () ?? throw new ArgumentException ("no " + typeName + " in the scene");
	}

	static string Format (object value) {
		if (value == null || value is UnityEngine.Object o && o == null) {
			return "null";
		}
		if (value is GameObject go && !go.activeInHierarchy) {
			return go.name + " (hidden)";
		}
		if (value is string || value is UnityEngine.Object || value.GetType ().IsPrimitive || value.GetType ().IsEnum) {
			return value.ToString ();
		}
		if (value is IEnumerable list) {
			return "[" + string.Join (", ", list.Cast<object> ().Select (Format)) + "]";
		}
		if (value.GetType ().Assembly == typeof (GameManager).Assembly) {
			return "{ " + string.Join (", ", value.GetType ().GetFields ().Select (f => f.Name + " = " + Format (f.GetValue (value)))) + " }";
		}
		return value.ToString ();
	}
}
