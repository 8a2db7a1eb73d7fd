using UnityEngine;

public class StuntCompletedSensor : MonoBehaviour {
	public bool sensor_on;
	public int reset_after_secs = 10;
	private float timer;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (sensor_on) {
			if(timer>0){
				timer -= Time.deltaTime;
			}else{
				sensor_on = false;
			}
		}
	}
	
	/// <summary>
	/// Each "Car" entry re-arms the sensor for reset_after_secs. When that time runs out, it
	/// switches off.
	/// </summary>
	void OnTriggerEnter(Collider other){
		
		if (other.tag == "Car") {
			timer = reset_after_secs;
			sensor_on = true;
		}
	}
}
