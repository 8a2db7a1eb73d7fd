using UnityEngine;

public class MoveAtSpeed : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves with the road at the RoadSegment speed and destroys itself once it passes z = 0.
		float speed = GameObject.FindObjectOfType<RoadSegment> ().speed;
		transform.Translate (0, 0, - speed * Time.deltaTime);
		if (transform.position.z<0) {
			Destroy(gameObject);
		}
	}
}
