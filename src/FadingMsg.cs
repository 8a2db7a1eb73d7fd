using UnityEngine;

/// <summary>
/// Moves a UI message by movement each second and destroys it once its y position passes 0.
/// </summary>
public class FadingMsg : MonoBehaviour {

	public Vector2 movement;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Starts from y = -200 in FloatingMessage, so at speed 100 it lasts about 2 s.
		GetComponent<RectTransform>().anchoredPosition += movement * Time.deltaTime;

		if (GetComponent<RectTransform> ().anchoredPosition.y > 0) 
		{
			Destroy (gameObject);	
		}
	}
}
