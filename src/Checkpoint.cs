/*
 * Works as a spinning checkpoint. When a Car-tagged collider enters, it tells GameCore and jumps
 * to a random ChkPos-tagged position gathered in Start.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

	private GameObject[] checkpoint_positions;
	// Use this for initialization
	void Start () {
		checkpoint_positions = GameObject.FindGameObjectsWithTag("ChkPos");
	}
	
	void DrawNextCheckpoint()
	{
		// The upper bound of the integer Random.Range is excluded, so the index runs from 0 to
		// Length-1, and the same spot can be picked again.
		GetComponent<Transform>().position = checkpoint_positions[Random.Range(0,checkpoint_positions.Length)].transform.position;
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag=="Car")
		{
			GameCore.instance.CheckpointReached();
			DrawNextCheckpoint();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		GetComponent<Transform>().Rotate(0, Time.deltaTime*60, 0);
	}
}
