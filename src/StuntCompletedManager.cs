/*
 * Pays a reward through GameCore when every listed sensor is on at once, then turns them all off
 * so one pass pays once. Each sensor switches itself off after its own timer.
 */
using UnityEngine;

public class StuntCompletedManager : MonoBehaviour {
	public int reward;
	public string message;
	public GameObject[] sensors;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		int count = 0;
		foreach(GameObject sensor in sensors){
			if(sensor.GetComponent<StuntCompletedSensor>().sensor_on){
				count++; 
			}
		}
		if(count==sensors.Length){
			GameCore.instance.ApplyReward(message,reward);
			foreach(GameObject sensor in sensors){
				sensor.GetComponent<StuntCompletedSensor>().sensor_on = false;
			}
		}
	}
}
