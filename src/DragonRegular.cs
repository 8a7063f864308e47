/*
 * Spawns one dragon at scene start from the "stadium" value in PlayerPrefs, with no parent, scaled
 * to 1.8 and turned half a turn about the vertical axis.
 */
using UnityEngine;

public class DragonRegular : MonoBehaviour {




	public GameObject baby;
	public GameObject teen;
	public GameObject adult;

	private GameObject dragon;
	// Use this for initialization
	void Start () {
		Debug.Log ("Retrieving stadium: " + PlayerPrefs.GetString ("stadium"));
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
			// Unmatched or missing stadium values use the baby prefab.
			dragon = (GameObject)Instantiate(baby);
		}
		dragon.transform.localScale = new Vector3 (1.8f, 1.8f, 1.8f);
		dragon.transform.Rotate(0,180,0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
