using UnityEngine;

public class Power : MonoBehaviour {

	public float power=1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Slides the bar left by (1-power) of its width. For example, power 0.25 shifts it by 75%
		// of the width.
		GetComponent<RectTransform> ().localPosition = new Vector3(-(1-power)*GetComponent<RectTransform> ().rect.width,GetComponent<RectTransform> ().localPosition.y,GetComponent<RectTransform> ().localPosition.z);
	}
}
