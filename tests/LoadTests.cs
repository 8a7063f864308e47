/*
 * Tests the cloud-save load by putting bytes into the in-memory PlayGamesPlatform copies and
 * checking what ends up in PlayerPrefs. They use either LoadData directly or Loading run for one
 * engine frame. The platform instance, the prefs and the engine are static and shared, so parallel
 * runs are disabled. Each case first resets both copy dictionaries through PutCopies.
 */
using System.Text;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The engine, the prefs and the cloud copies are shared, as in the game.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class LoadTests {

	/// <summary>
	/// Each constant packs three bytes, high to low, so Program's X6 format prints them as #111111
	/// and #E723F3.
	/// </summary>
	const int BlackPinkBase = 17 * 65536 + 17 * 256 + 17, BlackPinkParts = 231 * 65536 + 35 * 256 + 243;

	static byte[] Save (string stadium, string potions) {
		// The potions text is spliced in raw, so it must be empty or comma-separated "key": value
		// pairs. The stats colours are always 111 and 222.
		return Encoding.UTF8.GetBytes ("{\"pet\": {\"pet_stadium\": \"" + stadium + "\", \"pet_skin_potions\": {" + potions
			+ "}, \"dragon\": {\"dragon_stats\": {\"colorBase\": 111, \"colorParts\": 222}}}}");
	}

	static void PutCopies (byte[] cloud, byte[] device) {
		PlayGamesPlatform.Instance.CloudCopies.Clear ();
		PlayGamesPlatform.Instance.DeviceCopies.Clear ();
		if (cloud != null)
			PlayGamesPlatform.Instance.CloudCopies[0] = cloud;
		if (device != null)
			PlayGamesPlatform.Instance.DeviceCopies[0] = device;
	}

	static LoadData Load (byte[] cloud, byte[] device = null) {
		PutCopies (cloud, device);
		LoadData data = new LoadData ();
		data.LoadState ();
		return data;
	}

	/// <summary>
	/// Loading "empty" first clears the scene and behaviours from earlier tests. Engine.Frame then
	/// runs Loading's Start and Update in one pass, so a load that has ended or failed opens
	/// "viewer" within this single frame.
	/// </summary>
	static void RunLoading () {
		Engine.levels["empty"] = () => { };
		Engine.levels["viewer"] = () => { };
		Application.LoadLevel ("empty");
		new GameObject ("Loading").AddComponent<Loading> ().level = "viewer";
		Engine.Frame ();
	}

	[Fact]
	public void LoadingWritesTheSavedDragonToPrefsAndOpensTheLevel () {
		PutCopies (Save ("TEEN", "\"insXBLACK_PINKX01\": true"), null);
		RunLoading ();
		Assert.Equal ("viewer", Application.loadedLevelName);
		Assert.Equal (BlackPinkBase, PlayerPrefs.GetInt ("baseColor"));
		Assert.Equal (BlackPinkParts, PlayerPrefs.GetInt ("partsColor"));
		Assert.Equal ("TEEN", PlayerPrefs.GetString ("stadium"));
	}

	[Fact]
	public void FailedLoadOpensTheLevelWithTheEarlierPrefs () {
		PlayerPrefs.SetInt ("baseColor", 5);
		PlayerPrefs.SetString ("stadium", "ADULT");
		PutCopies (null, Save ("BABY", ""));
		RunLoading ();
		Assert.Equal ("viewer", Application.loadedLevelName);
		Assert.Equal (5, PlayerPrefs.GetInt ("baseColor"));
		Assert.Equal ("ADULT", PlayerPrefs.GetString ("stadium"));
		// A failed load is expected to report loading and failure together. That is why
		// Loading.Update also checks getFailure.
		LoadData data = Load (null);
		Assert.True (data.getFailure ());
		Assert.True (data.getLoading ());
	}

	[Fact]
	public void GoodLoadEndsWithSuccess () {
		LoadData data = Load (Save ("BABY", ""));
		Assert.True (data.getSuccess ());
		Assert.False (data.getLoading ());
		Assert.False (data.getFailure ());
	}

	[Fact]
	public void FirstOwnedPotionInLoadDataOrderWins () {
		// The false potion is ignored. BLACK_PINK is expected to win although DGREEN_BLACK comes
		// first in the save, so the order that counts is LoadData's own.
		Load (Save ("BABY", "\"insXORIG_REDX01\": false, \"insXDGREEN_BLACKX01\": true, \"insXBLACK_PINKX01\": true"));
		Assert.Equal (BlackPinkBase, PlayerPrefs.GetInt ("baseColor"));
		Assert.Equal (BlackPinkParts, PlayerPrefs.GetInt ("partsColor"));
	}

	[Theory]
	[InlineData ("")]
	[InlineData ("\"insXHATCH_COLORX01\": true, \"insXBLACK_WHITEX01\": true")]
	public void ColoursComeFromTheStatsWithoutAPotionOrWithHatchColor (string potions) {
		Load (Save ("BABY", potions));
		Assert.Equal (111, PlayerPrefs.GetInt ("baseColor"));
		Assert.Equal (222, PlayerPrefs.GetInt ("partsColor"));
	}

	[Fact]
	public void ConflictKeepsTheCloudCopy () {
		byte[] cloud = Save ("ADULT", "");
		Load (cloud, Save ("BABY", ""));
		Assert.Equal ("ADULT", PlayerPrefs.GetString ("stadium"));
		Assert.Equal (cloud, PlayGamesPlatform.Instance.DeviceCopies[0]);
	}
}
