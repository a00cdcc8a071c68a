/*
 * Unit tests of the helper scripts without the host: text-to-float parsing, tap and drag detection
 * from polled touches, cloud turning per frame, and highlighter orientation. Touches are set
 * straight on the static Input, and each Poll stands for one frame's check.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests {

	[Fact]
	public void GetFloatFromTextKeepsEightCharactersAndGivesZeroForNoNumber(){
		// A device whose locale writes decimals with a comma.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		// "37.56654321" is cut to "37.56654" and parsed the same way under the comma-decimal
		// culture. Null, empty and non-numeric text all give 0.
		Assert.Equal(37.56654f, GameUtility.GetFloatFromText("37.56654321"));
		Assert.Equal(0f, GameUtility.GetFloatFromText(null));
		Assert.Equal(0f, GameUtility.GetFloatFromText(""));
		Assert.Equal(0f, GameUtility.GetFloatFromText("abc"));
	}

	/// <summary>
	/// Sets a single touch in the given phase and runs one check, as one frame would.
	/// </summary>
	static bool Poll(TouchPhase phase){
		Input.touches = new[] { new Touch { phase = phase } };
		return TouchUtility.IsTapped();
	}

	[Fact]
	public void IsTappedGivesOneTapForATouchThatEndsOrRestsWithoutMoving(){
		Assert.False(Poll(TouchPhase.Began));
		Assert.True(Poll(TouchPhase.Ended));
		Assert.True(TouchUtility.isTapOccured);
		Input.touches = new Touch[0];
		Assert.False(TouchUtility.IsTapped());
		Assert.False(TouchUtility.isTapOccured);

		// A touch resting in place counts as a tap on the fifth stationary poll. The Ended that
		// follows must not count as a second tap.
		Poll(TouchPhase.Began);
		for(int i = 0; i < 4; i++){
			Assert.False(Poll(TouchPhase.Stationary));
		}
		Assert.True(Poll(TouchPhase.Stationary));
		Assert.False(Poll(TouchPhase.Ended));

		// Any movement cancels the tap, even when the touch then ends.
		Poll(TouchPhase.Began);
		Assert.False(Poll(TouchPhase.Moved));
		Assert.False(Poll(TouchPhase.Ended));
	}

	[Fact]
	public void DraggingAndPositionFollowOneTouchElseTheMouse(){
		// With exactly one touch, its position is used; with two touches, the mouse position (y 8)
		// is used instead.
		Input.mousePosition = new Vector3(7, 8, 0);
		Touch moving = new Touch { phase = TouchPhase.Moved, position = new Vector2(1, 2) };
		Input.touches = new[] { moving };
		Assert.True(TouchUtility.isDragging());
		Assert.True(TouchUtility.IsMoving());
		Assert.Equal(2f, TouchUtility.GetPosition().y);

		Input.touches = new[] { moving, moving };
		Assert.False(TouchUtility.isDragging() || TouchUtility.IsMoving());
		Assert.Equal(8f, TouchUtility.GetPosition().y);

		Poll(TouchPhase.Stationary);
		Assert.False(TouchUtility.isDragging() || TouchUtility.IsMoving());
	}

	[Fact]
	public void EarthTurnsItsCloudsBySpeedTimesDeltaTimeAboutY(){
		// Speed 90 over two frames of 0.5 turns the clouds 90 degrees about Y, so +Z becomes +X.
		Earth earth = new GameObject("Earth").AddComponent<Earth>();
		earth.clouds = new GameObject("Clouds");
		earth.speed = 90;
		Player.Frame(0.5f);
		Player.Frame(0.5f);
		Vector3 forward = earth.clouds.transform.rotation * new Vector3(0, 0, 1);
		Assert.Equal(1f, forward.x, 4);
		Assert.Equal(0f, forward.z, 4);
	}

	[Fact]
	public void HighlighterFacesTheCentreAndDrawsInQueue3500(){
		GameObject marker = new GameObject("Marker");
		marker.AddComponent<Renderer>();
		// The marker is 5 units from the centre, so facing the centre gives (-0.6, 0, -0.8). The
		// bare highlighter has no target and must not break the frame.
		marker.transform.position = new Vector3(3, 0, 4);
		marker.AddComponent<CoordinateHighlighter>().target = marker;
		new GameObject("Bare").AddComponent<CoordinateHighlighter>();
		Player.Frame(0);
		Vector3 forward = marker.transform.rotation * new Vector3(0, 0, 1);
		Assert.Equal(-0.6f, forward.x, 4);
		Assert.Equal(-0.8f, forward.z, 4);
		Assert.Equal(3500, marker.renderer.material.renderQueue);
	}
}
