/*
 * Works as a trigger sensor. While an Opponent-tagged object stays inside it, the parent car moves
 * sideways on each physics step: right when the opponent's x is below -9, and left otherwise.
 */
using UnityEngine;

public class AiSensor : MonoBehaviour {

	private bool turning_by_sensor;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag=="Opponent")
		{
			turning_by_sensor = true;
			if (other.gameObject.transform.position.x < -9)
			{
				GetComponentInParent<EndlessCarController>().GoRight();
			}
			else
			{
				GetComponentInParent<EndlessCarController>().GoLeft();
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag=="Opponent")
		{
			turning_by_sensor = false;
		}
	}
}
