// The host's part, in place of the Unity scene and the Android activity: builds the scene in code,
// runs its frames and delivers the activity's messages, read a line at a time from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Host {

	const float FrameTime = 0.1f;

	public static void Main(string[] args){
		Start(args);
		Show();
		string line;
		while((line = Console.ReadLine()) != null){
			Deliver(line);
			Player.Frame(FrameTime);
			Show();
		}
	}

	/// <summary>
	/// Builds the scene afresh, sets the debug fields from the options and runs the first frame.
	/// </summary>
	public static LocationHighlighterManager Start(string[] args){
		Player.NewScene();
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		camera.transform.LookAt(Vector3.zero);

		Earth earth = new GameObject("Earth").AddComponent<Earth>();
		earth.speed = 10;
		earth.clouds = new GameObject("Clouds");
		earth.gameObject.AddComponent<SphereCollider>().radius = 5;

		GameObject marker = new GameObject("CoordinateHighlighter");
		marker.SetActive(false);
		marker.tag = GameConstants.TAG_HIGHLIGHTER;
		marker.AddComponent<SphereCollider>().radius = 0.5f;
		marker.AddComponent<Renderer>();
		marker.AddComponent<CoordinateHighlighter>().target = marker;

		LocationHighlighterManager manager = new GameObject("LocationHighlighterManager").AddComponent<LocationHighlighterManager>();
		manager.earth = earth;
		manager.coordinateHighlighterPrefab = marker;
		manager.radius = 5;
		new GameObject("UnityBridge").AddComponent<UnityBridge>();

		manager.isDebuggingCoordinateList = Array.IndexOf(args, "--debug-list") >= 0;
		int at = Array.IndexOf(args, "--debug-coordinate");
		if(at >= 0){
			manager.isDebuggingCoordinateSystem = true;
			manager.currentCoordinate = new Coordinate(string.Empty, float.Parse(args[at + 1], CultureInfo.InvariantCulture), float.Parse(args[at + 2], CultureInfo.InvariantCulture));
		}
		Player.Frame(FrameTime);
		return manager;
	}

	/// <summary>
	/// "&lt;object&gt; &lt;method&gt; [&lt;argument&gt;]" goes as UnitySendMessage sends it; "tap &lt;x&gt; &lt;y&gt;" puts the pointer there.
	/// </summary>
	public static void Deliver(string line){
		string[] words = line.Split(' ', 3);
		if(words[0] == "tap"){
			Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
			return;
		}
		GameObject target = GameObject.Find(words[0]);
		if(target == null || words.Length < 2){
			Console.WriteLine("No object " + words[0] + " or no method");
			return;
		}
		target.SendMessage(words[1], words.Length > 2 ? words[2] : string.Empty);
	}

	// What the screen would show: each marker's ID and position, and the clouds' turn.
	static void Show(){
		foreach(GameObject marker in GameObject.FindGameObjectsWithTag(GameConstants.TAG_HIGHLIGHTER)){
			Coordinate coordinate = marker.GetComponent<CoordinateHighlighter>().coordinate;
			Console.WriteLine("marker " + (coordinate == null ? "-" : coordinate.ID) + " at " + marker.transform.position);
		}
		Console.WriteLine("clouds " + GameObject.Find("Clouds").transform.rotation);
	}
}
