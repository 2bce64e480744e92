// The start: builds level 0 as the Unity scene would, then runs each input line's frames and prints the screen.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Frames run since Begin; Step adds one per frame, and Screen prints the count first.
	/// </summary>
	public static int frame;
	/// <summary>
	/// Build sets both on every load, and Screen reads them, so Build must have run before Screen
	/// is called.
	/// </summary>
	public static GameObject mainCamera, rig;
	/// <summary>
	/// Texts in the order Health, Points, Multiplier, Restart, which is also the order Screen
	/// prints them in.
	/// </summary>
	static Text[] hud;
	static Image meter;

	/// <summary>
	/// Runs one Step per line of standard input and stops at the end of input.
	/// </summary>
	static void Main()
	{
		Begin();
		for (string line; (line = Console.ReadLine()) != null; )
		{
			Console.WriteLine(Step(line));
		}
	}
	/// <summary>
	/// Engine state is static and outlives a run, so the time scale and frame count are reset here.
	/// Levels must be set before Load, which clears the scene and then calls levels[0].
	/// </summary>
	public static void Begin()
	{
		Engine.levels = new Action[] { Build };
		Time.timeScale = 1;
		frame = 0;
		Engine.Load(0);
	}
	public static string Step(string line)
	{
		int frames;
		// The words are found anywhere in the line, and left wins over right. The axis stays set
		// for every frame of the step.
		Input.horizontal = line.Contains("left") ? -1 : line.Contains("right") ? 1 : 0;
		Input.pressed = line.Contains("R") ? KeyCode.R : (KeyCode?)null;
		// Once the words are removed, what is left is the frame count. "right 30" leaves " 30",
		// which parses to 30. "R" leaves "", which fails to parse and gives 0, so Math.Max still
		// runs one frame.
		int.TryParse(line.Replace("left", "").Replace("right", "").Replace("R", ""), out frames);
		// Engine.Frame clears Input.pressed after each frame, so R acts only on the first frame of
		// a step.
		for (int i = 0; i < Math.Max(frames, 1); i++, frame++)
		{
			Engine.Frame();
		}
		return Screen();
	}
	/// <summary>
	/// Fields are joined by " | " in a fixed order that the tests index: 0 frame, 1 ship, 2 camera,
	/// 3 rig, 4 to 7 the HUD texts, 8 fill, 9 tube count, 10 to 13 the four music parameters.
	/// </summary>
	public static string Screen()
	{
		// This is null once no object tagged Player is left in the scene.
		GameObject ship = GameObject.FindGameObjectWithTag("Player");
		string screen = "frame " + frame + " | ship " + (ship == null ? "destroyed" : ship.transform.position + " roll " + ship.transform.eulerAngles.z.ToString("F0"));
		screen += " | camera " + mainCamera.transform.position + " | rig " + rig.transform.position;
		Array.ForEach(hud, text => screen += " | " + text.text);
		// Build removed the prefabs from the scene, so only live tubes carrying SelfDestruct are
		// counted.
		screen += " | fill " + meter.fillAmount + " | tubes " + Engine.scene.FindAll(o => o.GetComponent<SelfDestruct>() != null).Count;
		// A parameter that was never set reads 0, because the emitter creates it on its first
		// lookup.
		Array.ForEach(new string[] { "fpartab", "SPEED PART A", "SPEED PART B", "HEALTH" }, name => screen += " | " + name + " " + mainCamera.GetComponent<FMOD_StudioEventEmitter>().getParameter(name).value);
		return screen;
	}
	static void Build()
	{
		// Level 0: Engine.Load calls this after clearing the scene, so a restart builds every
		// object anew, the HUD included.
		hud = Array.ConvertAll(new string[] { "Health", "Points", "Multiplier", "Restart" }, name => new GameObject(name).AddComponent<Text>());
		meter = new GameObject("Meter").AddComponent<Image>();
		mainCamera = new GameObject("Main Camera");
		mainCamera.transform.position = new Vector3(0, 2, -10);
		mainCamera.AddComponent<FMOD_StudioEventEmitter>();
		MultiplierSystem multiplierSystem = mainCamera.AddComponent<MultiplierSystem>();
		multiplierSystem.pointsText = hud[1].gameObject;
		multiplierSystem.multText = hud[2].gameObject;
		multiplierSystem.multImage = meter.gameObject;

		// The ship root has no collider. Its two child spheres of radius 0.4 each carry Health:
		// the main collider at x 0.6 and the wing at x -2. Only the first is flagged as main.
		GameObject ship = Body("Spaceship", "Player", null, 0, 0, 0, 0);
		ship.AddComponent<PlayerController>().cam = mainCamera;
		ship.GetComponent<PlayerController>().speed = 0.5f;
		ship.AddComponent<Spaceship>();
		foreach (GameObject part in new GameObject[] { Body("Main collider", null, ship, 0.6f, 0, 0, 0.4f), Body("Wing", null, ship, -2, 0, 0, 0.4f) })
		{
			Health health = part.AddComponent<Health>();
			health.cam = mainCamera;
			health.hpText = hud[0].gameObject;
			health.rText = hud[3].gameObject;
			health.regenSpeed = 0.1f;
			health.isMainCol = part.name == "Main collider";
		}
		rig = new GameObject("Camera rig");
		rig.AddComponent<CameraMovement>().target = ship.transform;

		GameObject controller = Body("GameController", "GameController", null, 0, 0, 0, 0);
		controller.AddComponent<NewRandomGenerationGC>().maxDif1 = 50;
		controller.GetComponent<NewRandomGenerationGC>().maxDif2 = 30;
		GameController gc = controller.AddComponent<GameController>();
		gc.maxParts = 5;
		gc.partsInLevel = 1;
		gc.spaceShip = ship.transform;
		gc.rText = hud[3].gameObject;
		// Start stays in the scene as the first tube, with a laser at z 8 and rocks at z 12 and
		// 16. The rock and laser tubes become prefabs.
		GameObject rocks = Tube("Rock tube"), laser = Tube("Laser tube"), start = Tube("Start tube");
		Body("Rock", "Obstacle", rocks, -2, 0, 10, 0.4f);
		Body("Laser", "Laser", laser, -2, 0, 10, 0.4f);
		Body("Rock", "Obstacle", laser, 2, 0, 16, 0.4f);
		Body("Laser", "Laser", start, -2, 0, 8, 0.4f);
		Body("Rock", "Obstacle", start, -2, 0, 12, 0.4f);
		Body("Rock", "Obstacle", start, 0.6f, 0, 16, 0.4f);
		// The plain Tube has no obstacles and is used only in the first pool.
		gc.tubes1 = new GameObject[] { Tube("Tube"), rocks };
		gc.tubes2 = new GameObject[] { rocks, laser };
		gc.tubes3 = new GameObject[] { laser };
		gc.multiplier = Body("Multiplier", "Multiplier", null, 0, 0, 0, 0.5f);
		// Engine.Prefab takes each of these objects and their children out of the scene. They then
		// run no updates and are not counted until they are copied.
		Array.ForEach(new GameObject[] { rocks, laser, gc.tubes1[0], gc.multiplier }, Engine.Prefab);
	}
	// An object at a local position, with a sphere collider if radius > 0.
	static GameObject Body(string name, string tag, GameObject parent, float x, float y, float z, float radius)
	{
		GameObject body = new GameObject(name);
		body.tag = tag;
		if (radius > 0)
		{
			body.AddComponent<Collider>().radius = radius;
		}
		// Parenting happens first, so the position set next is local to the parent; for a root, it
		// is the world position.
		body.transform.SetParent(parent == null ? null : parent.transform);
		body.transform.localPosition = new Vector3(x, y, z);
		return body;
	}
	// A tube 20 long, with ground below its axis.
	static GameObject Tube(string name)
	{
		// A radius of 20 makes the tube's collider a trigger sphere that covers the tube's 20-unit
		// length.
		GameObject tube = Body(name, null, null, 0, 0, 0, 20);
		tube.GetComponent<Collider>().isTrigger = true;
		tube.AddComponent<RandomGeneration>();
		tube.AddComponent<SelfDestruct>();
		// Ground is a radius-3 sphere centred 6 below the axis, halfway along. END has radius 0,
		// so it gets no collider; it marks z 20 of the tube.
		Body("Ground", null, tube, 0, -6, 10, 3);
		Body("END", null, tube, 0, 0, 20, 0);
		return tube;
	}
}
