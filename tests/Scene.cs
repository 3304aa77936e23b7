using System;
using System.IO;
using UnityEngine;

/// <summary>Starts each test from an empty scene, with the stand-in's data path at src/ (Unity's Assets/).</summary>
static class Scene
{
	public static readonly string Src = FindSrc();

	static string FindSrc()
	{
		var dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "src", "Game.csproj"))) dir = Path.GetDirectoryName(dir);
		return Path.Combine(dir, "src");
	}

	public static void New()
	{
		Host.Clear();
		Application.dataPath = Src;
		Application.platform = RuntimePlatform.WindowsEditor;
	}

	/// <summary>What action writes to the log (the console).</summary>
	public static string Logged(Action action)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(old); }
		return log.ToString();
	}
}
