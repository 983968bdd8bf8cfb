/*
 * Runs the menu scene as a console program. Main builds the scene and runs one frame, then reads
 * one command a line until input ends or Application.quitting fires, running a frame after each
 * command. Run handles show, wait and key itself. Any other command names either a method on an
 * active object's components, or a static method or static member of a type found by name. Call,
 * Set and Convert turn the remaining words into typed arguments through reflection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the menu scene, runs frames, and takes one typed command a line,
/// running one frame after each. See the README for the commands.
/// </summary>
static class Program
{
	static void Main (string[] args)
	{
		bool quit = false;
		// Quitting sets the flag, and the loop stops before reading another line.
		Application.quitting += () => quit = true;
		MenuScene.Build (args.Length > 0 ? args [0] : "");
		// This first frame sends Start to the behaviours the scene activated.
		Engine.Step ();
		string line;
		while (!quit && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try {
				Run (words);
			} catch (Exception e) {
				// The inner exception is shown because reflection wraps a called method's own
				// error.
				Console.WriteLine ("Error: " + (e.InnerException ?? e).Message);
			}
			Engine.Step ();
		}
	}

	static void Run (string[] words)
	{
		// The words after the command and the member name are the argument values.
		string[] values = words.Skip (2).ToArray ();
		if (words [0] == "show") {
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject> ())
				Console.WriteLine (Describe (go));
		} else if (words [0] == "wait") {
			float seconds = float.Parse (words [1], CultureInfo.InvariantCulture);
			// Runs frames until the time adds up to the seconds given; wait 0.5 at 1/60 s a frame
			// is about 30 frames.
			for (float t = 0f; t < seconds; t += Time.deltaTime)
				Engine.Step ();
		} else if (words [0] == "key") {
			// The key counts as released during the frame run right after this command.
			Engine.ReleaseKey (Enum.Parse<KeyCode> (words [1]));
		} else if (words.Length < 2) {
			Console.WriteLine ("Unknown command: " + words [0]);
		} else if (GameObject.Find (words [0]) is GameObject target) {
			foreach (Component c in target.GetComponents<Component> ())
				if (Call (c.GetType (), c, words [1], values))
					return;
			Console.WriteLine ("No method " + words [1] + " on " + words [0]);
		} else if (typeof (AdsUtility).Assembly.GetTypes ().Concat (typeof (Program).Assembly.GetTypes ()).FirstOrDefault (t => t.Name == words [0]) is Type type) {
			if (!Call (type, null, words [1], values) && !Set (type, words [1], values))
				Console.WriteLine ("No static member " + words [1] + " in " + words [0]);
		} else {
			Console.WriteLine ("No active object or class named " + words [0]);
		}
	}

	static string Describe (GameObject go)
	{
		// Each level of depth indents the name two spaces.
		string text = new string (' ', 2 * Depth (go.transform)) + go.name;
		if (go.GetComponent<Text> () is Text label)
			text += ": \"" + label.text + "\"";
		Image image = go.GetComponent<Image> ();
		if (go.GetComponent<Button> () is Button button)
			text += button.interactable ? " [button]" : " [button, disabled]";
		else if (image != null)
			text += " [fill " + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture) + "]";
		if (image?.sprite != null)
			text += " [" + image.sprite + "]";
		return text;
	}

	static int Depth (Transform t) { return t.parent == null ? 0 : 1 + Depth (t.parent); }

	/// <summary>Calls the public method of that name whose parameters the values fill.</summary>
	static bool Call (Type type, object target, string name, string[] values)
	{
		BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
		// This takes the first method of that name for which each value fills a parameter and
		// every parameter left over is optional.
		MethodInfo method = type.GetMethods (flags).FirstOrDefault (m => m.Name == name
			&& m.GetParameters ().Length >= values.Length
			&& m.GetParameters ().Skip (values.Length).All (p => p.IsOptional));
		if (method == null)
			return false;
		object[] args = method.GetParameters ()
			.Select ((p, i) => i < values.Length ? Convert (values [i], p.ParameterType) : p.DefaultValue).ToArray ();
		object result = method.Invoke (target, args);
		if (method.ReturnType != typeof (void))
			Console.WriteLine (result);
		return true;
	}

	static bool Set (Type type, string name, string[] values)
	{
		// Setting needs exactly one value.
		if (values.Length != 1)
			return false;
		if (type.GetField (name, BindingFlags.Public | BindingFlags.Static) is FieldInfo field)
			field.SetValue (null, Convert (values [0], field.FieldType));
		else if (type.GetProperty (name, BindingFlags.Public | BindingFlags.Static) is PropertyInfo property && property.CanWrite)
			property.SetValue (null, Convert (values [0], property.PropertyType));
		else
			return false;
		return true;
	}

	/// <summary>A value typed as text, or for a component parameter the name of its object.</summary>
	static object Convert (string value, Type type)
	{
		// A component parameter is given by the name of an active object, and the first component
		// of that type on it is used.
		if (typeof (Component).IsAssignableFrom (type))
			return GameObject.Find (value)?.GetComponents<Component> ().FirstOrDefault (type.IsInstanceOfType)
				?? throw new ArgumentException ("No active " + type.Name + " named " + value);
		if (type.IsEnum)
			return Enum.Parse (type, value, true);
		return System.Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
	}
}
