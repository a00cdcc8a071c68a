using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The host's jobs, through the scene that the example builds.
public class HostTests {

	/// <summary>
	/// The class-name prefix that the activity stub writes before each call; HostCalls strips it
	/// off.
	/// </summary>
	const string Activity = "com.Juego.globe3d.UnityPlayerNativeActivity.";
	StringWriter output = new StringWriter();

	/// <summary>
	/// Console output is captured, and a comma-decimal culture is set so that a parse tied to the
	/// current culture would fail. Touches are static, so they are cleared before Start runs its
	/// first frame.
	/// </summary>
	public HostTests(){
		Console.SetOut(output);
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Input.touches = new Touch[0];
		Host.Start(new string[0]);
	}

	static GameObject[] Markers(){
		return GameObject.FindGameObjectsWithTag(GameConstants.TAG_HIGHLIGHTER);
	}

	static void Near(Vector3 expected, Vector3 actual){
		// Squared distance under 1e-6, so the vectors are within 0.001 units of each other.
		Assert.True(Vector3.Dot(expected - actual, expected - actual) < 1e-6f, actual.ToString());
	}

	string[] HostCalls(){
		// Trim drops the '\r' left by a "\r\n" line ending, so "...RecordButtonTapped()\r" becomes
		// "RecordButtonTapped()".
		return output.ToString().Split('\n').Where(l => l.StartsWith(Activity)).Select(l => l.Trim().Substring(Activity.Length)).ToArray();
	}

	[Fact]
	public void SendCoordinatesPutsOneMarkerPerPlaceInPlaceOfTheOldOnes(){
		// With radius 5, latitude 0 and longitude 90 give (-5, 0, 0), and the marker faces the
		// centre along +X. B has no longitude and still lands on the pole at (0, 5, 0).
		Host.Deliver("UnityBridge SendCoordinatesFromAndroid [{\"ID\":\"A\",\"Latitude\":\"0\",\"Longitude\":\"90\"},{\"ID\":\"B\",\"Latitude\":\"90\"}]");
		LocationHighlighterManager manager = LocationHighlighterManager.Instance;
		Assert.Equal(new[] { "A", "B" }, Markers().Select(m => m.GetComponent<CoordinateHighlighter>().coordinate.ID));
		Transform a = manager.coordinatehighlighterList[0].transform;
		Near(new Vector3(-5, 0, 0), a.position);
		Near(new Vector3(1, 0, 0), a.rotation * new Vector3(0, 0, 1));
		Assert.Same(manager.earth.transform, a.parent);
		Near(new Vector3(0, 5, 0), manager.coordinatehighlighterList[1].transform.position);

		// A second list replaces the first rather than adding to it, and text that is not JSON
		// leaves no markers.
		Host.Deliver("UnityBridge SendCoordinatesFromAndroid [{\"ID\":\"C\"}]");
		Assert.Equal("C", Assert.Single(Markers()).GetComponent<CoordinateHighlighter>().coordinate.ID);
		Host.Deliver("UnityBridge SendCoordinatesFromAndroid not json");
		Assert.Empty(Markers());
	}

	[Fact]
	public void ClearRemovesEveryMarkerAndIsHarmlessWithNone(){
		// Clearing with no markers must not throw; the extra argument "x" is passed on and has no
		// effect.
		Host.Deliver("UnityBridge ClearCoordinatesFromAndroid");
		Host.Deliver("UnityBridge SendCoordinatesFromAndroid [{\"ID\":\"A\"},{\"ID\":\"B\"}]");
		Host.Deliver("UnityBridge ClearCoordinatesFromAndroid x");
		Assert.Empty(Markers());
	}

	[Fact]
	public void TapReportsTheMarkerUnderThePointerElseTheRecordButton(){
		// Longitude 180 puts the marker at (0, 0, -5), facing the camera at z = -10. In the
		// orthographic camera stub, the screen point becomes a world offset. At x 0.2 the ray hits
		// the marker's 0.5 sphere before the globe, at x 3 it hits only the globe, and at x 8 it
		// misses both.
		Host.Deliver("UnityBridge SendCoordinatesFromAndroid [{\"ID\":\"Near\",\"Longitude\":\"180\"}]");
		// Over the marker, over bare globe, over empty space.
		foreach(string pointer in new[] { "0.2 0", "3 0", "8 0" }){
			Host.Deliver("tap " + pointer);
			Host.Deliver("LocationHighlighterManager UnityViewInputTapped");
		}
		Assert.Equal(new[] { "SendAndroidTappedHighlighterID(Near)", "RecordButtonTapped()", "RecordButtonTapped()" }, HostCalls());
	}

	[Fact]
	public void BackButtonIsReportedToTheHost(){
		Host.Deliver("UnityBridge BackButtonTapped");
		Assert.Equal(new[] { "BackButtonTapped()" }, HostCalls());
	}

	[Fact]
	public void DebugOptionsPutMarkersAtStart(){
		// The list option puts three preset places on the globe.
		Host.Start(new[] { "--debug-list" });
		Assert.Equal(new[] { "Seoul", "London", "Sydney" }, Markers().Select(m => m.GetComponent<CoordinateHighlighter>().coordinate.ID));

		LocationHighlighterManager manager = Host.Start(new[] { "--debug-coordinate", "0", "90.0" });
		Near(new Vector3(-5, 0, 0), Assert.Single(Markers()).transform.position);
		// The private method is called through reflection. The test expects its marker to take the
		// place of the one from the start, at (0, 0, -5) for longitude 180.
		MethodInfo create = typeof(LocationHighlighterManager).GetMethod("CreateCoordinateHighlighter", BindingFlags.NonPublic | BindingFlags.Instance);
		create.Invoke(manager, new object[] { new Coordinate(string.Empty, 0, 180) });
		Near(new Vector3(0, 0, -5), Assert.Single(Markers()).transform.position);
	}
}
