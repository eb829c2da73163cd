// The start. Unity builds the first scene and calls GameManager; this console host does that part
// and no more: it builds the first scene, runs frames and reads one command a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// BuildFirstScene is registered under this name and then loaded.
	/// </summary>
	public const string firstScene = "Preloader";

	public static void Main ()
	{
		Begin ();
		string line;
		// Host.quit is tested before each read, and the loop also ends when input ends, because
		// ReadLine returns null at the end of the stream.
		while (!Host.quit && (line = Console.ReadLine ()) != null)
			Command (line, Console.Out);
	}

	public static void Begin ()
	{
		SceneStandIns.Register ();
		Host.RegisterScene (firstScene, BuildFirstScene);
		Host.LoadScene (firstScene);
	}

	// the first scene: GameManager with its inspector values, the ad agent and the GUI camera
	static void BuildFirstScene ()
	{
		GameObject camera = new GameObject ("GUICamera");
		camera.AddComponent<Camera> ();
		// The Camera is added first because CameraManagerGlobal's Awake reads
		// GetComponent<Camera>() into guiCamera, the camera InputManager raycasts with when no
		// camera was set.
		camera.AddComponent<CameraManagerGlobal> ();
		new GameObject ("AdmobAdAgent").AddComponent<AdvertisementManager> ();
		GameManager gameManager = new GameObject ("GameManager").AddComponent<GameManager> ();
		gameManager.multilanguage = true;
		gameManager.showLogo = true;
		gameManager.showTitleScreen = true;
		gameManager.titleScreenScene = SceneNames.Garage_Small;
		gameManager.menuToLoad = MenuInterfaces.TitleScreen;
		gameManager.logo = Resources.Load ("Logo") as GameObject;
		// its sounds, blank clips named after SoundNames
		AllSounds sounds = gameManager.gameObject.AddComponent<AllSounds> ();
		// Each clip is named by its SoundNames value's ToString, which is the name
		// AllSounds.GetClip compares, so every SoundNames value finds its clip.
		sounds.clips = Array.ConvertAll ((SoundNames[])Enum.GetValues (typeof(SoundNames)), name => new AudioClip (name.ToString (), 10f));
	}

	public static void Command (string line, TextWriter output)
	{
		// Empty entries are dropped, so "click  Play" gives ["click", "Play"] and a line of only
		// spaces returns at once.
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		switch (words [0]) {
		case "frames":
			// words[1] must be present and an integer, or the index or int.Parse throws out of
			// Command.
			Host.Frames (int.Parse (words [1]));
			break;
		case "click":
			// GameObject.Find returns only active objects, hence the message.
			GameObject button = GameObject.Find (words [1]);
			if (button == null) {
				output.WriteLine ("no active object " + words [1]);
				break;
			}
			Host.pointed = button;
			// The down and the up are each followed by a frame, so each is read in an Update of
			// its own.
			Host.MouseDown ();
			Host.Frame ();
			Host.MouseUp ();
			Host.Frame ();
			break;
		case "key":
			// Enum.Parse is case-sensitive here, so the name must match a KeyCode member exactly,
			// as in "key Space".
			Hold ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]), 1);
			break;
		case "hold":
			Hold ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]), int.Parse (words [2]));
			break;
		case "hit":
			GameObject other = GameObject.Find (words [1]);
			// This gives the first active GenericCar, the "Truck" that LevelController sets up in
			// a level.
			GenericCar car = UnityEngine.Object.FindObjectOfType<GenericCar> ();
			if (other == null || car == null) {
				output.WriteLine ("nothing to hit: " + words [1]);
				break;
			}
			Host.Trigger (car.gameObject, other);
			Host.Frame ();
			break;
		case "show":
			output.WriteLine ("scene: " + Host.loadedScene);
			foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh> ())
				output.WriteLine (text.name + ": " + text.text);
			GameObject truck = GameObject.Find ("Truck");
			// The truck's position is printed only while a LevelController exists, that is, in a
			// level scene.
			if (truck != null && UnityEngine.Object.FindObjectOfType<LevelController> () != null)
				output.WriteLine ("Truck: " + truck.transform.position);
			break;
		default:
			output.WriteLine ("unknown command: " + words [0]);
			break;
		}
	}

	/// <summary>
	/// "hold A 5" keeps A down through Frames(5), then one more frame lets the release be read, six
	/// frames in all.
	/// </summary>
	static void Hold (KeyCode key, int frames)
	{
		Host.KeyDown (key);
		Host.Frames (frames);
		Host.KeyUp (key);
		Host.Frame ();
	}
}
