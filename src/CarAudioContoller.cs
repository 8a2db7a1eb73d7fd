using UnityEngine;

public class CarAudioContoller : MonoBehaviour {
	
	public AudioSource engine;
	public AudioSource skid;
	
	private EndlessCarController car;
	// Use this for initialization
	void Start () {
	
		car = GetComponent<EndlessCarController>();
		engine.Play();
		skid.Play();
		skid.volume = 0;

	}
	
	// Update is called once per frame
	void Update () {
		// Pitch runs 0 to 2 with speed; half of max_speed gives 1.
		engine.pitch = Mathf.Lerp(0,2,car.speed/car.max_speed);
		skid.volume = Mathf.Abs(car.delta_x*3);
	}
	
	public void Crash()
	{
	}
}
