using UnityEngine;

public class Arrow : MonoBehaviour {

	private Transform checkpoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (!checkpoint)
		{
			checkpoint = GameObject.FindGameObjectWithTag("Checkpoint").transform;
		}
	
		if (checkpoint)
		{
			// Keeps only the yaw, so the arrow stays level whatever the height difference.
			transform.rotation = Quaternion.Euler(0,Quaternion.LookRotation(checkpoint.position-transform.position).eulerAngles.y,0);
		}
	}
}
