// The host's part: a console player in place of the Unity player. It loads the build's scenes, runs
// frames of 1/30 s, and reads the player's taps, drags and contacts from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	const float Frame = 1 / 30f;
	const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	public static int Main(string[] args)
	{
		PlayerPrefs.path = Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.txt";
		Scenes.Register();
		string start = args.Length > 0 ? args[0] : "0";
		if (!Start(start))
		{
			Console.WriteLine("no scene " + start + " in the build");
			return 1;
		}
		string line;
		while (!Application.quitCalled && (line = Console.ReadLine()) != null)
		{
			string answer;
			try { answer = Run(line.Trim()); }
			catch (Exception e) { answer = "can't: " + e.Message; }
			if (answer != null) Console.WriteLine(answer);
		}
		return 0;
	}

	/// <summary>Loads a scene of the build, by name or index, and runs its first frame; false if there is none.</summary>
	public static bool Start(string scene)
	{
		int index;
		if (!int.TryParse(scene, out index)) index = SceneManager.buildScenes.FindIndex(s => s.Key == scene);
		if (index < 0 || index >= SceneManager.buildScenes.Count) return false;
		SceneManager.LoadScene(index);
		// The first step loads the scene, the second is its first frame, which runs Start.
		SceneManager.Step(0);
		SceneManager.Step(0);
		return true;
	}

	/// <summary>Carries out one line of input; what comes back is printed, such as why it can't be done.</summary>
	public static string Run(string line)
	{
		if (line == "" || line.StartsWith("#")) return null;
		if (line == "show") return Show();
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		if (words[0] == "wait")
		{
			float seconds;
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "wait takes a number of seconds";
			for (int i = 0; i < Math.Round(seconds / Frame); i++) SceneManager.Step(Frame);
			return null;
		}
		string[] path = words[0].Split('.');
		GameObject target = SceneManager.objects.FirstOrDefault(o => o.name == path[0]);
		if (target == null) return "no object " + path[0];
		if (path.Length == 2) return Send(target, path[1], arg);
		if (path.Length != 3) return "say OBJECT.METHOD [ARG], OBJECT.COMPONENT.MEMBER [= VALUE], wait SECONDS or show";
		Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == path[1]);
		if (component == null) return "no " + path[1] + " on " + path[0];
		MemberInfo member = component.GetType().GetMember(path[2], MemberTypes.Field | MemberTypes.Property, Members).FirstOrDefault();
		if (member == null) return "no member " + path[2] + " on " + path[1];
		var field = member as FieldInfo;
		var property = member as PropertyInfo;
		if (arg == "") return words[0] + " = " + Format(field != null ? field.GetValue(component) : property.GetValue(component));
		if (!arg.StartsWith("=")) return "say " + words[0] + " = VALUE";
		Type type = field != null ? field.FieldType : property.PropertyType;
		object value = Parse(arg.Substring(1).Trim(), type);
		if (value == null) return "can't read " + arg.Substring(1).Trim() + " as " + type.Name;
		if (field != null) field.SetValue(component, value); else property.SetValue(component, value);
		return null;
	}

	/// <summary>A tap or a contact: the method is sent to the object's scripts, as GameObject.SendMessage does.</summary>
	static string Send(GameObject target, string method, string arg)
	{
		MethodInfo m = target.GetComponents<MonoBehaviour>().SelectMany(s => s.GetType().GetMethods(Members)).FirstOrDefault(x => x.Name == method);
		if (m == null) return "no script on " + target.name + " has " + method;
		ParameterInfo[] parameters = m.GetParameters();
		object value = parameters.Length == 0 ? null : Parse(arg, parameters[0].ParameterType);
		if (parameters.Length > 0 && value == null) return "can't read '" + arg + "' as " + parameters[0].ParameterType.Name + " for " + method;
		target.SendMessage(method, value);
		return null;
	}

	static object Parse(string text, Type type)
	{
		float number;
		float[] xyz = text.Split(',').Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : float.NaN).ToArray();
		if (type == typeof(string)) return text;
		if (type == typeof(bool)) return text == "true" ? true : text == "false" ? (object)false : null;
		if (xyz.Any(float.IsNaN)) return ParseObject(text, type);
		if (type == typeof(float) && xyz.Length == 1) return xyz[0];
		if (type == typeof(int) && xyz.Length == 1 && xyz[0] == (int)xyz[0]) return (int)xyz[0];
		if (type == typeof(Vector2) && xyz.Length == 2) return new Vector2(xyz[0], xyz[1]);
		if (type == typeof(Vector3) && xyz.Length >= 2) return new Vector3(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0);
		return null;
	}

	/// <summary>A scene object by name, passed as the object, its Collider, or a Collision with it.</summary>
	static object ParseObject(string name, Type type)
	{
		GameObject o = SceneManager.objects.FirstOrDefault(x => x.name == name);
		if (o == null) return null;
		if (type == typeof(GameObject)) return o;
		if (type == typeof(Collider)) return o.GetComponent<Collider>();
		if (type == typeof(Collision) && o.GetComponent<Collider>()) return new Collision { collider = o.GetComponent<Collider>() };
		return null;
	}

	static string Format(object value)
	{
		var array = value as Array;
		if (array != null) return "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]";
		var obj = value as UnityEngine.Object;
		return obj != null ? obj.name : value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static string Show()
	{
		var active = SceneManager.objects.Where(o => o.activeInHierarchy).ToList();
		return "objects: " + string.Join(", ", active.Select(o => o.name)) + "\n"
			+ string.Join("\n", active.SelectMany(o => o.GetComponents<Text>()).Where(t => t.enabled && t.text != null).Select(t => "text " + t.name + ": " + t.text));
	}
}
