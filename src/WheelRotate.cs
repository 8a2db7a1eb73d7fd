using UnityEngine;

public class WheelRotate : MonoBehaviour {
	public float speed=10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about local X at speed degrees per second, independent of frame rate.
		transform.Rotate (speed*Time.deltaTime,0,0);
	}
}
