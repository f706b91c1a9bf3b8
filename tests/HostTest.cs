using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads scenes with the host's own builders and drives them with the host's commands. Constants
/// and PlayerPrefs are static, so each test starts from the values the scripts read.
/// </summary>
public abstract class HostTest {
	protected HostTest() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Constants.CurrentBalance = 1000;
		Constants.currentLevel = Constants.HighestLevelTobeUnlocked = 1;
		Constants.selectedWeapon = 0;
		Constants.ratedUS = Constants.zoomed = Constants.PathClearToMove = Constants.headShotFired = false;
		Constants.vehicleinFront = -1;
		Constants.touchSensitivity = 0.7f;
	}

	/// <summary>Runs the commands and returns what was printed meanwhile.</summary>
	protected static string Run(params string[] commands) { return Printed(() => { foreach (string c in commands) Host.Run(c); }); }
	protected static string Load(string scene) { return Printed(() => Host.Start(scene)); }
	static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>Loads the scene, runs the command and checks the scene it leads to.</summary>
	protected static void Leads(string scene, string command, string next) {
		Host.Start(scene);
		Run(command);
		Assert.Equal(next, Scene);
	}

	protected static string Scene { get { return Application.loadedLevelName; } }
	protected static GameObject Obj(string name) { return Host.Find(name); }
	protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }
	protected static string Text(string name) { return Obj(name).GetComponent<Text>().text; }
	protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
}
