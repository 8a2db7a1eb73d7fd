using UnityEngine;

public class PoliceMode : MonoBehaviour {
	
	public static PoliceMode instance;
	public bool badguy_active;
	
	// Use this for initialization
	void Start () {
		// Set in Start, so scripts reading it in Awake can see null.
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
