using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that example/ builds: a fresh scene with cleared saved values, the start's
/// commands, and frames.
/// </summary>
public static class Play
{
	public static void Load(string scene, Action saved = null)
	{
		PlayerPrefs.DeleteAll();
		saved?.Invoke();
		Input.mouseHeld = false;
		Input.axes.Clear();
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.RunFrame(Program.Step);
	}

	public static void Do(params string[] commands)
	{
		Array.ForEach(commands, Program.Execute);
	}

	/// <summary>What the commands print.</summary>
	public static string Printed(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			Do(commands);
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Key(string name)
	{
		return SaveManager.GetKeyProject() + name;
	}
}
