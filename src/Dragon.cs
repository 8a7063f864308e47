/*
 * Spawns one dragon at scene start, choosing the prefab from the "stadium" string that LoadData
 * stores in PlayerPrefs, and attaches it under the ImageTarget object.
 */
using UnityEngine;

public class Dragon : MonoBehaviour {




	public GameObject baby;
	public GameObject teen;
	public GameObject adult;

	private GameObject dragon;
	// Use this for initialization
	void Start () {
		Debug.Log ("Retrieving stadium: " + PlayerPrefs.GetString ("stadium"));
		// Any value other than TEEN or ADULT, including a missing key, falls to the baby prefab.
		if (PlayerPrefs.GetString ("stadium") == "BABY") {
			dragon = (GameObject)Instantiate(baby);
		}
		else if (PlayerPrefs.GetString ("stadium") == "TEEN") {
			dragon = (GameObject)Instantiate(teen);
		}
		else if (PlayerPrefs.GetString ("stadium") == "ADULT") {
			dragon = (GameObject)Instantiate(adult);
		}
		else {
			dragon = (GameObject)Instantiate(baby);
		}
		dragon.transform.parent = GameObject.Find("ImageTarget").transform;
		dragon.transform.localScale = new Vector3 (0.1F, 0.1F, 0.1F);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
