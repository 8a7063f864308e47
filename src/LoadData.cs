/*
 * Loads saved pet data from Google Play Games save slot 0, parses it as JSON, picks two packed
 * color values and the stadium string, and stores them in PlayerPrefs, where the Dragon scripts
 * and GameCamera read "stadium". LoadState only starts the request; the platform later calls
 * OnStateLoaded, which does all the work and sets the status flags. Callers poll getLoading,
 * getSuccess and getFailure, since the result arrives through the callback rather than a return
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Receives the callbacks of the Play Games load request started in LoadState.
/// </summary>
public class LoadData : OnStateLoadedListener {

	
	Dictionary<string, object> json;

	/// <summary>
	/// Starts true and becomes false only after a successful load has been processed; a failed load
	/// leaves it true and sets failure instead.
	/// </summary>
	bool loading = true;
	/// <summary>
	/// Both colors hold three 0–255 components packed as a*65536 + b*256 + c, so each fits in 24
	/// bits with the first component in bits 16–23.
	/// </summary>
	int colorBase;
	int colorParts;
	string stadium;
	/// <summary>
	/// failure and success are set only inside OnStateLoaded and never reset, so they keep the
	/// result of the first load that set them.
	/// </summary>
	bool failure = false;
	bool success = false;

	
	/// <summary>
	/// Queues the request and returns at once; status is only meaningful after OnStateLoaded has
	/// run.
	/// </summary>
	public void LoadState()
	{
		int slot = 0;
		PlayGamesPlatform.Instance.LoadState(slot, this);
	}
	
	public void OnStateLoaded(bool success, int slot, byte[] data)
	{
		//Load succeeded
		if (success) {
			// The saved bytes are treated as UTF-8 JSON text.
			string jsonString = System.Text.Encoding.UTF8.GetString (data);
			Debug.Log(jsonString);
			var N = JSONNode.Parse(jsonString);
			// Potion flags are checked in this fixed order and the first true one decides both
			// colors, so if several are true the earliest wins. Example: here colorBase = 98*65536
			// + 9*256 + 123 = 6,422,528 + 2,304 + 123 = 6,424,955.
			if (N ["pet"] ["pet_skin_potions"] ["insXPURPLE_GOLDENX01"].AsBool) {
				Debug.Log("I wanted so i'm here");
				colorBase= 98*65536 + 9*256 + 123;
				colorParts= 255*65536 + 229*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXBLACK_PINKX01"].AsBool) {
				// Example: 17*65536 + 17*256 + 17 = 1,114,112 + 4,352 + 17 = 1,118,481, all three
				// components equal.
				colorBase= 17*65536 + 17*256 + 17;
				colorParts= 231*65536 + 35*256 + 243;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXHATCH_COLORX01"].AsBool) {
				// This flag keeps the colors stored in dragon_stats, the same source the final
				// else uses.
				colorBase = N["pet"]["dragon"]["dragon_stats"]["colorBase"].AsInt;
				colorParts = N["pet"]["dragon"]["dragon_stats"]["colorParts"].AsInt;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXBLACK_WHITEX01"].AsBool) {
				colorBase= 17*65536 + 17*256 + 17;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXRED_TURKUSX01"].AsBool) {
				colorBase= 206*65536 + 0*256 + 0;
				colorParts= 49*65536 + 211*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXDGREEN_PEACHX01"].AsBool) {
				colorBase= 4*65536 + 75*256 + 0;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXBLACK_PEACHX01"].AsBool) {
				colorBase= 17*65536 + 17*256 + 17;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_REDX01"].AsBool) {
				colorBase= 206*65536 + 0*256 + 0;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPURPLE_BLACKX01"].AsBool) {
				colorBase= 98*65536 + 9*256 + 123;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXDBLUE_WHITEX01"].AsBool) {
				colorBase= 28*65536 + 55*256 + 255;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXBROWN_BLACKX01"].AsBool) {
				colorBase= 157*65536 + 75*256 + 0;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_SILVERX01"].AsBool) {
				// 255 in every component gives 16,711,680 + 65,280 + 255 = 16,777,215, the largest
				// value this packing can produce, well inside int range.
				colorBase= 255*65536 + 255*256 + 255;
				colorParts= 48*65536 + 119*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXRED_BLACKX01"].AsBool) {
				colorBase= 206*65536 + 0*256 + 0;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPURPLE_WHITEX01"].AsBool) {
				colorBase= 98*65536 + 9*256 + 123;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXRED_WHITEX01"].AsBool) {
				colorBase= 206*65536 + 0*256 + 0;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_GREENX01"].AsBool) {
				colorBase= 59*65536 + 189*256 + 23;
				colorParts= 200*65536 + 197*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXWHITE_PEACHX01"].AsBool) {
				colorBase= 238*65536 + 238*256 + 238;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPINK_GOLDENX01"].AsBool) {
				colorBase= 231*65536 + 35*256 + 243;
				colorParts= 255*65536 + 229*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXBROWN_WHITEX01"].AsBool) {
				colorBase= 157*65536 + 75*256 + 0;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXDBLUE_BLACKX01"].AsBool) {
				colorBase= 28*65536 + 55*256 + 255;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_PURPLEX01"].AsBool) {
				colorBase= 98*65536 + 9*256 + 123;
				colorParts= 192*65536 + 122*256 + 214;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPURPLE_BLUEX01"].AsBool) {
				colorBase= 98*65536 + 9*256 + 123;
				colorParts= 48*65536 + 52*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_GRAYX01"].AsBool) {
				colorBase= 136*65536 + 131*256 + 131;
				colorParts= 0*65536 + 0*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXWHITE_BLACKX01"].AsBool) {
				colorBase= 238*65536 + 238*256 + 238;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_PINKX01"].AsBool) {
				colorBase= 255*65536 + 48*256 + 166;
				colorParts= 214*65536 + 210*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXDGREEN_WHITEX01"].AsBool) {
				colorBase= 3*65536 + 138*256 + 0;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXBROWN_PEACHX01"].AsBool) {
				colorBase= 157*65536 + 75*256 + 0;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPURPLE_PURPLEX01"].AsBool) {
				colorBase= 98*65536 + 9*256 + 123;
				colorParts= 192*65536 + 0*256 + 228;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_GOLDENX01"].AsBool) {
				colorBase= 227*65536 + 141*256 + 0;
				colorParts= 0*65536 + 0*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXWHITE_WHITEX01"].AsBool) {
				colorBase= 238*65536 + 238*256 + 238;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXKHAKI_BLACKX01"].AsBool) {
				colorBase= 134*65536 + 148*256 + 39;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPINK_WHITEX01"].AsBool) {
				colorBase= 231*65536 + 35*256 + 243;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXKHAKI_PEACHX01"].AsBool) {
				colorBase= 134*65536 + 148*256 + 39;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPINK_BLUEX01"].AsBool) {
				colorBase= 231*65536 + 35*256 + 243;
				colorParts= 48*65536 + 52*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXKHAKI_WHITEX01"].AsBool) {
				colorBase= 134*65536 + 148*256 + 39;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXBLACK_TURKUSX01"].AsBool) {
				colorBase= 17*65536 + 17*256 + 17;
				colorParts= 49*65536 + 211*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXDBLUE_TURKUSX01"].AsBool) {
				colorBase= 28*65536 + 55*256 + 255;
				colorParts= 49*65536 + 211*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXGREEN_WHITEX01"].AsBool) {
				colorBase= 3*65536 + 138*256 + 0;
				colorParts= 238*65536 + 238*256 + 238;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPINK_BLACKX01"].AsBool) {
				colorBase= 231*65536 + 35*256 + 243;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXGREEN_BLACKX01"].AsBool) {
				colorBase= 3*65536 + 138*256 + 0;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_BLACKX01"].AsBool) {
				colorBase= 52*65536 + 55*256 + 62;
				colorParts= 48*65536 + 52*256 + 255;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXDBLUE_PEACHX01"].AsBool) {
				colorBase= 28*65536 + 55*256 + 255;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXPURPLE_PEACHX01"].AsBool) {
				colorBase= 98*65536 + 9*256 + 123;
				colorParts= 215*65536 + 133*256 + 0;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXORIG_BLUEX01"].AsBool) {
				colorBase= 14*65536 + 126*256 + 168;
				colorParts= 207*65536 + 94*256 + 202;
			}
			else if (N ["pet"] ["pet_skin_potions"] ["insXDGREEN_BLACKX01"].AsBool) {
				colorBase= 3*65536 + 138*256 + 0;
				colorParts= 17*65536 + 17*256 + 17;
			}
			else {
				Debug.Log("But why dafq im also here");
				// Reached only when no potion flag is true; the stored dragon_stats colors are
				// read as ints.
				colorBase = N["pet"]["dragon"]["dragon_stats"]["colorBase"].AsInt;
				colorParts = N["pet"]["dragon"]["dragon_stats"]["colorParts"].AsInt;
			}
			// Value yields the stadium as a string; the Dragon scripts and GameCamera compare it
			// with BABY, TEEN and ADULT.
			stadium = N["pet"]["pet_stadium"].Value;

			// Written before loading turns false, so a poller that sees loading false can already
			// read these keys.
			PlayerPrefs.SetInt ("baseColor", colorBase);
			PlayerPrefs.SetInt ("partsColor", colorParts);
			PlayerPrefs.SetString ("stadium", stadium);
			// Reads the two colors back and sets success only if both match what was just written;
			// stadium is not checked.
			if (PlayerPrefs.GetInt ("baseColor") == colorBase && PlayerPrefs.GetInt ("partsColor") == colorParts)
				this.success = true;
			// loading turns false even when the read-back check fails, so callers must test
			// success as well.
			loading = false;
			Debug.Log("saved stadium:" + stadium);
		} else {

			// On a failed load nothing is written to PlayerPrefs and loading stays true, so
			// failure is the only sign the request finished.
			failure=true;
		}
	}
	
	/// <summary>
	/// No save is started here, so this callback does nothing.
	/// </summary>
	public void OnStateSaved(bool success, int slot) {}
	
	/// <summary>
	/// Conflicts between local and server copies are resolved by always keeping the server bytes.
	/// </summary>
	public byte[] OnStateConflict(int slot, byte[] local, byte[] server)
	{

		return server;
	}
	public bool getFailure(){
		return failure;
	}
	public bool getLoading(){
		return loading;
	}
	public bool getSuccess(){
		return success;
	}
	/// <summary>
	/// Returns only colorBase, not any JSON.
	/// </summary>
	public int getJson(){
		return colorBase;
	}
}
