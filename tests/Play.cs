using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Starts the game as the example does and runs typed commands; each test gets its own save file.
public static class Play
{
	public static StringWriter output = new StringWriter ();

	public static void Start (string prefsPath = null)
	{
		Host.Reset ();
		FreshStatics ();
		Host.prefsPath = prefsPath ?? Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Host.output = output = new StringWriter ();
		Program.Begin ();
	}

	// the game's static fields as a new process has them (Unity reloads them on each start)
	static Dictionary<FieldInfo, object> firstStatics;

	static void FreshStatics ()
	{
		if (firstStatics == null) {
			firstStatics = new Dictionary<FieldInfo, object> ();
			foreach (Type type in typeof(GameManager).Assembly.GetTypes ()) {
				if (type.ContainsGenericParameters)
					continue;
				RuntimeHelpers.RunClassConstructor (type.TypeHandle);
				foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly)
						firstStatics [field] = field.GetValue (null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in firstStatics)
			field.Key.SetValue (null, field.Value);
	}

	// runs the lines and returns what they printed
	public static string Run (params string[] lines)
	{
		StringWriter printed = new StringWriter ();
		foreach (string line in lines)
			Program.Command (line, printed);
		return printed.ToString ();
	}

	// the text of the active TextMesh NAME, or null
	public static string Text (string name)
	{
		GameObject go = GameObject.Find (name);
		return go == null ? null : go.GetComponent<TextMesh> ().text;
	}

	public static GameStatus Status { get { return Singleton<GameManager>.Instance.GetGameStatus (); } }
}
