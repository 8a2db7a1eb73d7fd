using UnityEngine;

public class TrackSelectManager : MonoBehaviour {

	public GameObject[] tracks;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The stored "track" is the scene name that LoadSelectedTrack loads.
	/// </summary>
	public void SelectTrack (string str) {
		PlayerPrefs.SetString ("track", str);
	}
}
