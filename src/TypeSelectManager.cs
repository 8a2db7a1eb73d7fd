using UnityEngine;

public class TypeSelectManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Stores the chosen game type string under the "gametype" pref.
	/// </summary>
	public void SelectGame(string str){
		PlayerPrefs.SetString ("gametype", str);
	}
}
