/*
 * Drives the game from standard input: registers the scene builders, loads the boot scene, runs
 * two frames, then reads one command per line. Run handles load, key, wait, call, set and get.
 * set, get and call reach live objects through Resolve, which finds a component by type name and
 * walks fields and properties by reflection. A command that returns true is followed by one frame,
 * and any exception prints an error line instead of ending the loop.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: loads the boot scene, then runs one frame after each command read from
/// standard input.
/// </summary>
public static class Program {
	public static void Main() {
		GameScenes.Register();
		SceneManager.LoadScene("Game");
		Host.Frame();
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splits off the command and keeps spaces in the rest: "set A.b hello world" gives
			// "set" and "A.b hello world". A blank line leaves words[0] empty and is skipped.
			string[] words = line.Trim().Split(' ', 2);
			if (words[0] == "quit") break;
			if (words[0].Length == 0) continue;
			try {
				if (Run(words[0], words.Length > 1 ? words[1] : "")) Host.Frame();
			}
			catch (Exception e) {
				// Reflection calls wrap thrown exceptions, so the inner message is printed when
				// there is one.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	static bool Run(string command, string rest) {
		switch (command) {
		case "load":
			SceneManager.LoadScene(rest);
			return true;
		case "key":
			Host.KeysDown.Add(Enum.Parse<KeyCode>(rest));
			return true;
		case "wait":
			// Runs one frame per 1/60 s until the time is used up: "wait 0.02" runs two frames
			// (0.02, then about 0.0033). It returns false, so no extra frame follows.
			for (float t = float.Parse(rest, CultureInfo.InvariantCulture); t > 0; t -= 1f / 60f) Host.Frame();
			return false;
		case "call":
			Call(rest.Split(' '));
			return true;
		case "set": {
			// Form "set Type.path.member value": the last dot separates the object path from the
			// member to write.
			string[] parts = rest.Split(' ', 2);
			string path = parts[0], value = parts.Length > 1 ? parts[1] : "";
			int dot = path.LastIndexOf('.');
			object target = Resolve(path.Substring(0, dot));
			MemberInfo member = Member(target.GetType(), path.Substring(dot + 1));
			if (member is PropertyInfo p) p.SetValue(target, Convert(value, p.PropertyType));
			else ((FieldInfo)member).SetValue(target, Convert(value, ((FieldInfo)member).FieldType));
			return true;
		}
		case "get":
			Print(rest, Resolve(rest));
			return true;
		default:
			Console.WriteLine("unknown command: " + command);
			return false;
		}
	}

	static void Call(string[] words) {
		int dot = words[0].LastIndexOf('.');
		object target = Resolve(words[0].Substring(0, dot));
		string name = words[0].Substring(dot + 1);
		// Takes the first public method with this name and as many parameters as arguments given.
		// Arguments are split on spaces, so none can contain one.
		MethodInfo method = target.GetType().GetMethods().First(m => m.Name == name && m.GetParameters().Length == words.Length - 1);
		ParameterInfo[] ps = method.GetParameters();
		method.Invoke(target, ps.Select((p, i) => Convert(words[i + 1], p.ParameterType)).ToArray());
	}

	/// <summary>
	/// TYPE.member.member...: the live component of that type, then each field or property.
	/// </summary>
	static object Resolve(string path) {
		string[] names = path.Split('.');
		// Searches every object's hierarchy, inactive children included; the first component whose
		// runtime type name equals the first segment is used.
		object value = Host.Objects.SelectMany(go => go.transform.GetComponentsInChildren<Component>(true))
			.FirstOrDefault(c => c.GetType().Name == names[0]);
		if (value == null) throw new Exception("no live " + names[0]);
		foreach (string name in names.Skip(1)) {
			MemberInfo member = Member(value.GetType(), name);
			value = member is PropertyInfo p ? p.GetValue(value) : ((FieldInfo)member).GetValue(value);
		}
		return value;
	}

	static MemberInfo Member(Type type, string name) {
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		// Covers public, private, static and inherited members, taking the first field or property
		// and skipping methods.
		MemberInfo member = type.GetMember(name, flags).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
		if (member == null) throw new Exception(type.Name + " has no " + name);
		return member;
	}

	static object Convert(string text, Type type) {
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(bool)) return bool.Parse(text);
		if (type == typeof(Vector2) || type == typeof(Vector3)) {
			// Expects x,y or x,y,z with dots as decimals: "1.5,2" gives (1.5, 2, 0), and a Vector2
			// drops z.
			float[] v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
			Vector3 vector = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
			return type == typeof(Vector2) ? (object)(Vector2)vector : vector;
		}
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Print(string path, object value) {
		// Collections other than strings print one line per element, numbered from 0.
		if (value is IEnumerable list && !(value is string)) {
			int i = 0;
			foreach (object item in list) Console.WriteLine(path + "[" + i++ + "] = " + item);
		}
		else Console.WriteLine(path + " = " + value);
	}
}
