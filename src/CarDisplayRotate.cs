using UnityEngine;

public class CarDisplayRotate : MonoBehaviour {

	public float rotate_speed = 20;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns rotate_speed degrees per second, independent of frame rate.
		transform.Rotate(0,Time.deltaTime*rotate_speed,0);
	
	}
}
