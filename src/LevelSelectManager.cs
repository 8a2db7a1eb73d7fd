/*
 * Level-select screen that sets the prompt every frame from the "car_at" state and routes the
 * reset button through a confirm panel before it clears progress.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour {

	// Use this for initialization
	public GameObject reset_confirm;
	void Start () {
		reset_confirm.SetActive (false);
	
	}
	
	// Update is called once per frame
	void Update () {
		// A missing key and "none" both mean no start city has been picked yet.
		if (!PlayerPrefs.HasKey ("car_at")) {
			GameObject.Find ("txt_label").GetComponent<Text> ().text = "choisissez la ville de depart (bouton vert)";
		} else if (PlayerPrefs.GetString ("car_at") == "none") {
			GameObject.Find ("txt_label").GetComponent<Text> ().text = "choisissez la ville de depart (bouton vert)";
		} else {
			GameObject.Find ("txt_label").GetComponent<Text> ().text = "choisissez l'itineraire";
		}
	}

	public void ResetGame () {
		reset_confirm.SetActive (true);
	}

	public void ResetYes () {
		reset_confirm.SetActive (false);
		// Only car_at is overwritten, so other preferences survive. The reload runs every
		// LevelButton's Awake again.
		PlayerPrefs.SetString ("car_at", "none");
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ResetNo () {
		reset_confirm.SetActive (false);
	}
}
