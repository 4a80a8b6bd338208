// Does the host's part: builds the scene as Unity would load it, runs its frames, and fires the
// UI's events from typed lines (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the two scripts the host drives, as wired by Build; Run is the only way typed commands
/// reach them, and each command answers with a state line.
/// </summary>
public class Scene
{
	public mushroom_cameraRotate camera;
	public barrel_substanceControl barrel;

	public static Scene Build ()
	{
		var scene = new Scene ();
		var target = new GameObject ();
		var cameraObject = new GameObject ();
		// The Camera component goes on the same object as the script, because CameraState reads
		// its fieldOfView from there.
		cameraObject.AddComponent<Camera> ();
		cameraObject.transform.position = new Vector3 (0, 3, -10);
		scene.camera = cameraObject.AddComponent<mushroom_cameraRotate> ();
		scene.camera.target = target.transform;
		scene.camera.minHeight = 1;
		scene.camera.maxHeight = 6;
		scene.camera.minTilt = 10;
		scene.camera.maxTilt = 40;

		scene.barrel = new GameObject ().AddComponent<barrel_substanceControl> ();
		// Both main objects start with design 0's material, so BarrelState lists their designs as
		// 0,0 until a design is set.
		scene.barrel.designOptions = new[] { new ProceduralMaterial (), new ProceduralMaterial () };
		scene.barrel.mainObjects = new[] { Rendered (scene.barrel.designOptions[0]), Rendered (scene.barrel.designOptions[0]) };
		scene.barrel.@object = scene.barrel.mainObjects[0];
		// Only the first of the two design panels is shown at load, and all three sub-panels start
		// hidden.
		scene.barrel.panels = Objects (2, 1);
		scene.barrel.subPanels = Objects (3, 0);
		scene.barrel.loadingPanel = new GameObject ();
		// Each colour is typed into four fields, one per channel, and each field starts at 255.
		scene.barrel.groundDirtColor = TextFields ();
		scene.barrel.ceilingDirtColor = TextFields ();
		scene.barrel.dirtColor = TextFields ();
		return scene;
	}

	static GameObject Rendered (Material material)
	{
		var gameObject = new GameObject ();
		gameObject.AddComponent<Renderer> ().sharedMaterial = material;
		return gameObject;
	}

	// count objects, of which the first shown are active.
	static GameObject[] Objects (int count, int shown)
	{
		GameObject[] objects = Enumerable.Range (0, count).Select (i => new GameObject ()).ToArray ();
		foreach (GameObject hidden in objects.Skip (shown)) hidden.SetActive (false);
		return objects;
	}

	static GameObject[] TextFields ()
	{
		GameObject[] fields = Objects (4, 4);
		foreach (GameObject field in fields) field.AddComponent<Text> ().text = "255";
		return fields;
	}

	public string Run (string[] words)
	{
		if (words[0] == "frames") {
			// Each frame is a tenth of a second of game time, so "frames 10" advances one second
			// before both states are printed.
			for (int i = 0, count = int.Parse (words[1]); i < count; i++) MonoBehaviour.RunFrame (0.1f);
			return CameraState () + "\n" + BarrelState ();
		}
		MonoBehaviour script = words[0] == "camera" ? camera : words[0] == "barrel" ? barrel : throw new ArgumentException ("camera, barrel or frames first");
		// The four typed values go into a field's text fields only when exactly four follow, as in
		// "barrel dirtColor 128 0 255 51"; any other line goes to the method lookup, which ends in
		// "no method".
		if (script.GetType ().GetField (words[1])?.GetValue (script) is GameObject[] fields && words.Length == 6) {
			for (int i = 0; i < 4; i++) fields[i].GetComponent<Text> ().text = words[i + 2];
		} else {
			var method = script.GetType ().GetMethod (words[1]) ?? throw new ArgumentException ("no method " + words[1]);
			// Every parameter gets the same third word, parsed in the invariant culture and
			// converted to the parameter's type. A method without parameters, such as "camera
			// ZoomIn", never reads that word.
			object[] arguments = method.GetParameters ().Select (p => Convert.ChangeType (double.Parse (words[2], CultureInfo.InvariantCulture), p.ParameterType)).ToArray ();
			method.Invoke (script, arguments);
		}
		return script == camera ? CameraState () : BarrelState ();
	}

	string CameraState () => string.Format (CultureInfo.InvariantCulture, "camera: speed {0:F2} position {1} angles {2} fieldOfView {3:F2}",
		camera.speed, camera.transform.position, camera.transform.eulerAngles, camera.GetComponent<Camera> ().fieldOfView);

	string BarrelState () => "barrel: design " + barrel.usedDesign + " wood " + barrel.woodNumber + " metal " + barrel.metalNumber
		+ " loading " + Shown (barrel.loadingPanel) + " panels " + string.Join (",", barrel.panels.Select (Shown))
		+ " subPanels " + string.Join (",", barrel.subPanels.Select (Shown))
		+ " mainObjects' designs " + string.Join (",", barrel.mainObjects.Select (o => Array.IndexOf (barrel.designOptions, o.GetComponent<Renderer> ().sharedMaterial)))
		+ "\n  design 0: " + barrel.designOptions[0] + "\n  design 1: " + barrel.designOptions[1];

	static string Shown (GameObject gameObject) => gameObject.activeSelf ? "shown" : "hidden";

	static void Main ()
	{
		Scene scene = Build ();
		// Runs the first frame before any input, so both scripts have run Start and the opening
		// state is printed.
		Console.WriteLine (scene.Run (new[] { "frames", "1" }));
		for (string line; (line = Console.ReadLine ()) != null;) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			try {
				Console.WriteLine (scene.Run (words));
			} catch (Exception e) {
				// GetBaseException unwraps the TargetInvocationException that method.Invoke puts
				// around a script's error, so the script's own message is shown.
				Console.WriteLine ("error: " + e.GetBaseException ().Message);
			}
		}
	}
}
