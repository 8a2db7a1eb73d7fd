using UnityEngine;

/// <summary>
/// Slides a fuel bar left according to the fill fraction.
/// </summary>
public class Fuel : MonoBehaviour {

	public float fuel = 1f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Fill 1 sits at x 0; fill 0.25 shifts it left by 75% of its width.
		transform.GetComponent<RectTransform> ().localPosition = new Vector3 (-(1 - fuel) * GetComponent<RectTransform>().rect.width, transform.GetComponent<RectTransform> ().localPosition.y, transform.GetComponent<RectTransform> ().localPosition.z);
	}
}
