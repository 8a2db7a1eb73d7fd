using UnityEngine;

public class Bullet : MonoBehaviour {

	public float speed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		gameObject.transform.Translate(0,0,speed*Time.deltaTime);
		
		// Removed once outside z 0 to 100, whether it flies forward or backward.
		if (gameObject.transform.position.z > 100)
		{
			Destroy(gameObject);
		}
		
		if (gameObject.transform.position.z < 0)
		{
			Destroy(gameObject);
		}

	}
}
