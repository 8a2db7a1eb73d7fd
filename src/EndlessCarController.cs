/*
 * Drives one car in one of three modes chosen by flags. With neither flag set, it reads MyInput
 * for steering, throttle and firing, and passes its speed to the RoadSegment. Once GameCore
 * reports crashed or finished, it becomes an obstacle. Obstacles and bad guys move backward at
 * half the road speed and are destroyed once past z -40, and bad guys call ShootCriminal every
 * frame.
 */
using UnityEngine;

public class EndlessCarController : MonoBehaviour {

	public float handling_factor = 10;
	public float speed_factor = 20;
	public float max_speed = 100;
	public float min_speed = 20;
	public float normal_speed = 30;
	public float acceleration_factor = 10;
	public float braking_factor = 20;
	public float speed = 30;
	Vector3 car_pos;
	
	public float fuel_consumption;
	
	public float delta_x;
	
	public Transform[] wheels;
	
	public bool is_obstacle;
	public bool is_badguy;
	
	float prev_speed  = 0;
	// Use this for initialization
	void Start () {
	
		car_pos = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!is_obstacle && !is_badguy)
		{
			float tilt = 0;
			float tilt_speed = 0;
			FindObjectOfType<RoadSegment>().speed = speed;
			
			RotateWheels();
			
			delta_x = MyInput.instance.h*Time.deltaTime*handling_factor;
			
			if (Input.GetKey(KeyCode.Space) || MyInput.instance.trigger == 1)
			{
				EndlessCore.instance.Shoot(gameObject.transform.position+new Vector3(0,0.6f,0));
			}
			
			// The steering offset is applied only if the new x stays strictly between -5 and 5.
			// For example, x 4.8 plus 0.3 is refused, and x stays at 4.8.
			if (Mathf.Abs(car_pos.x+delta_x) < 5)
			{
				car_pos.x = car_pos.x+delta_x;
			}
			
			if (GameCore.instance.gamestate == "running")
			{
				transform.localPosition = car_pos;
				//Beschleunigung
				if (MyInput.instance.v > 0 && speed < max_speed)
				{
					if (speed < max_speed)
					{speed+=acceleration_factor;}
				}
				if (MyInput.instance.v ==0)
				{
					// Both checks run in the same frame. With the defaults, speed 35 drops to 25
					// and then rises back to 35.
					if (speed>normal_speed) speed-=acceleration_factor;
					if (speed<normal_speed) speed+=acceleration_factor;
				}
				if (MyInput.instance.v < 0 && speed > min_speed)
				{
					speed-=braking_factor;
				}
			}
			
			if (GameCore.instance.gamestate == "crashed")
			{
				is_obstacle = true;
			}
			
			if (GameCore.instance.gamestate == "finished")
			{
				is_obstacle = true;
			}
			
			// Pitch goes against the change in speed since the last frame, so a gain of 10 gives a
			// tilt of -30 degrees. Roll is delta_x times 30.
			tilt_speed = -(speed - prev_speed);
			
			tilt = tilt_speed * 3;
			transform.localRotation = Quaternion.Euler(tilt, 0, delta_x*30);
			prev_speed = speed;
		}
		
		if (is_obstacle)
		{
			
			speed = FindObjectOfType<RoadSegment>().speed/2;
			transform.Translate(0,0,-speed*Time.deltaTime);
			if (transform.position.z < -40)
			{
				Destroy(gameObject);
			}
			
			RotateWheels();
		}
		
		if (is_badguy)
		{
			
			if  (gameObject.transform.position.z > 40)
			{
				speed = FindObjectOfType<RoadSegment>().speed/2;
			}
			else{
				// Within z 40, a bad guy's speed is cut to 5 percent on each frame.
				speed *= 0.05f;
			}
	
			transform.Translate(0,0,-speed*Time.deltaTime);
			if (transform.position.z < -40)
			{
				Destroy(gameObject);
			}
			
			EndlessCore.instance.ShootCriminal(gameObject.transform.position+new Vector3(0,0.6f,0));
			
			RotateWheels();
		}
	}
	
	public void GoLeft()
	{
		transform.localPosition += Vector3.left*Time.deltaTime*10;
	}
	public void GoRight()
	{
		transform.localPosition += Vector3.right*Time.deltaTime*10;
	}
	
	public void GetHit()
	{
		
	}
	
	void RotateWheels()
	{
		foreach(Transform t in wheels)
		{
			t.Rotate(-100*speed*Time.deltaTime,0,0);
		}				
	}
}
