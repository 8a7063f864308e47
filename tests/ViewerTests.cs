/*
 * Opens each viewer level built by Levels.Register and drives it with input lines through
 * Levels.Feed and engine frames. It then checks the dragon clone and the Main Camera's pose, field
 * of view and orthographic size. Open clears the input first so earlier touches or axes do not
 * leak in. It sets the stadium pref before the level loads and runs one frame so the scripts'
 * Start and first Update have run.
 */
using UnityEngine;
using Xunit;

public class ViewerTests {

	static void Open (string level, string stadium, bool mobileInput = false) {
		Levels.Register (mobileInput);
		Levels.Feed ("");
		PlayerPrefs.SetString ("stadium", stadium);
		Application.LoadLevel (level);
		Engine.Frame ();
	}

	static void Frame (string input) {
		Levels.Feed (input);
		Engine.Frame ();
	}

	/// <summary>
	/// Find returns the first object of that name in Engine.objects.
	/// </summary>
	static Transform Main { get { return GameObject.Find ("Main Camera").transform; } }

	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True (Vector3.Distance (expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void ArDragonOfTheStageSitsOnTheMarkerAndFollowsIt () {
		Open ("ar", "ADULT");
		Transform dragon = GameObject.Find ("adult(Clone)").transform;
		Assert.Equal ("ImageTarget", dragon.parent.gameObject.name);
		Near (new Vector3 (0.1f, 0.1f, 0.1f), dragon.localScale);
		Frame ("marker 1 2 3");
		Near (new Vector3 (1, 2, 3), dragon.position);
	}

	[Theory]
	[InlineData ("ar", "baby(Clone)")]
	[InlineData ("regular", "baby_regular(Clone)")]
	public void UnknownStageShowsTheBaby (string level, string clone) {
		Open (level, "EGG");
		Assert.True (GameObject.Find (clone));
	}

	[Fact]
	public void RegularDragonIsTurnedAndTheCameraOrbitsItWithTheMouse () {
		Open ("regular", "ADULT");
		Transform dragon = GameObject.Find ("adult2_regular(Clone)").transform;
		Near (new Vector3 (1.8f, 1.8f, 1.8f), dragon.localScale);
		Assert.Equal (180, dragon.eulerAngles.y, 0.01f);
		Assert.Equal (15, Vector3.Distance (Main.position, dragon.position), 0.01f);
		float yaw = Main.eulerAngles.y;
		Frame ("mouse 1 0");
		// The expected turn is 1 × 8 × 15 × 0.02 = 2.4 degrees, which ties the step to the 15
		// distance and the frame time set in Register.
		Assert.Equal (yaw + 8 * 15 * 0.02f, Main.eulerAngles.y, 0.01f);
		// Large mouse Y moves are expected to stop the pitch at 80 and then at 30 degrees.
		Frame ("mouse 0 -100");
		Assert.Equal (80, Main.eulerAngles.x, 0.01f);
		Frame ("mouse 0 100");
		Assert.Equal (30, Main.eulerAngles.x, 0.01f);
	}

	[Fact]
	public void MobileOrbitTurnsOnOneFingerAndPinchesWithinItsRange () {
		Open ("regular", "BABY", true);
		Transform dragon = GameObject.Find ("baby_regular(Clone)").transform;
		Frame ("touch 800 500 10 0");
		Assert.Equal (13, Vector3.Distance (Main.position, dragon.position), 0.01f);
		// A 10-pixel finger move is expected to turn the camera by 10 × 13 × 8 × 0.2 × 0.02 =
		// 0.416 degrees.
		Assert.Equal (10 * 13 * 8 * 0.2f * 0.02f, Main.eulerAngles.y, 0.01f);
		float[] distances = { 33, 35, 15, 13 };
		string[] pinches = { "touch 700 500 -500 0 900 500 500 0", "touch 600 500 -500 0 1000 500 500 0",
			"touch 700 500 500 0 900 500 -500 0", "touch 700 500 500 0 900 500 -500 0" };
		for (int i = 0; i < pinches.Length; i++) {
			Frame (pinches[i]);
			Assert.Equal (distances[i], Vector3.Distance (Main.position, dragon.position), 0.01f);
		}
	}

	[Theory]
	[InlineData (-400, -40)]
	[InlineData (400, 40)]
	[InlineData (750, 360)]
	public void ClampAngleWrapsOnceThenClamps (float angle, float clamped) {
		// -400 wraps to -40 and 400 to 40. 750 wraps once to 390, which is then clamped to 360.
		Assert.Equal (clamped, GameCamera.ClampAngle (angle, -360, 360));
	}

	[Fact]
	public void OneFingerPansSoTheSceneFollowsTheFinger () {
		Open ("touch", "");
		Vector3 start = Main.position;
		Frame ("touch 800 500 0 0");
		Near (start, Main.position);
		Frame ("touch 850 550 50 50");
		Near (start + new Vector3 (-0.5f, 0, -0.5f * 0.9387f), Main.position);
		Assert.Equal (20.17f, Main.position.y, 0.001f);
	}

	[Fact]
	public void PanStepPastTheBorderIsSkipped () {
		Open ("touch", "");
		// The camera is pushed near the border. A finger step that would carry it further out is
		// expected to be skipped, while the step back moves it by -0.5.
		Main.position = Main.position + new Vector3 (49.8f, 0, 0);
		Frame ("touch 800 500 0 0");
		Vector3 start = Main.position;
		Frame ("touch 750 500 -50 0");
		Near (start, Main.position);
		Frame ("touch 850 500 50 0");
		Near (start + new Vector3 (-0.5f, 0, 0), Main.position);
		Main.position = start + new Vector3 (10, 0, 0);
		Frame ("touch 900 500 50 0");
		Near (start + new Vector3 (10, 0, 0), Main.position);
	}

	[Fact]
	public void TwoFingersTwistAndPinchAfterARecordingFrame () {
		Open ("touch", "");
		Camera camera = Main.gameObject.GetComponent<Camera> ();
		Vector3 start = Main.position;
		// The first two-finger frame only records the fingers, so the camera stays put.
		Frame ("touch 700 500 0 0 900 500 0 0");
		Near (start, Main.position);
		Frame ("touch 700 500 0 0 900 700 0 200");
		// The finger gap grows from 200 to 282.84, so the yaw is expected at 360 - 0.7071 = 359.29
		// and the field of view at 60 - 8.284 = 51.72.
		Assert.Equal (360 - 200 * 200 / (200 * 282.84f), Main.eulerAngles.y, 0.01f);
		Assert.Equal (20.17f, Main.position.y, 0.001f);
		Assert.Equal (60 - (282.84f - 200) * 0.1f, camera.fieldOfView, 0.01f);
		Frame ("touch 100 500 -600 0 1500 500 600 0");
		Assert.Equal (20.1f, camera.fieldOfView, 0.01f);
		Frame ("touch 700 500 600 0 900 500 -600 0");
		Assert.Equal (70, camera.fieldOfView, 0.01f);
		camera.isOrthoGraphic = true;
		Frame ("touch 100 500 -600 0 1500 500 600 0");
		Assert.Equal (0.1f, camera.orthographicSize, 0.001f);
	}
}
