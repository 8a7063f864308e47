using UnityEngine;

/// <summary>
/// Starts the cloud-save load and opens the viewer level once it has ended or failed. A failed load
/// leaves the earlier prefs, which the viewers read.
/// </summary>
public class Loading : MonoBehaviour {

	public string level;

	private LoadData loadData;

	void Start () {
		loadData = new LoadData ();
		loadData.LoadState ();
	}

	void Update () {
		if (!loadData.getLoading () || loadData.getFailure ()) {
			if (loadData.getFailure ())
				Debug.Log ("Cloud save could not be loaded; keeping the earlier prefs");
			Application.LoadLevel (level);
		}
	}
}
