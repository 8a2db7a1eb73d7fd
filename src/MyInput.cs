/*
 * Single input source that other scripts read through the static instance set in Awake. UI buttons
 * set v, h, b and trigger through the integer setters. Update overwrites h each frame from the
 * keyboard axes in the editor, or from tilt or the on-screen wheel on a device.
 */
using UnityEngine;

public class MyInput : MonoBehaviour {
	
	private float rotation = 0.0f;
	private bool thrust = false;
	private bool brake = false;
	
	public static MyInput instance;
	
	public float v;
	public float h;
	public float b = 1f;
	public float trigger;
	
	public bool use_accelerometer;
	public bool use_gear;
	public bool use_wheel;
	public SteeringWheel wheel;
	
	private int sensitivity = 50;
	private float s=1f;

	private bool steering_enabled = true;


	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {

	}

	public void SetV(int value){
		v = value;
	}

	public void SetH(int value){
		h = value;
	}

	public void SetB(int value){
		b = value;
	}

	public void SetTrigger(int value){
		trigger = value;
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.isEditor) {
			h = Input.GetAxis ("Horizontal");
			v = Input.GetAxis ("Vertical");
		} else {
			if (steering_enabled) {
				
				if (use_accelerometer) {
					h = Input.acceleration.x;
				}
				
				if (use_wheel) {
					// Checked after tilt, so the wheel wins when both are on. Its lerp_angle lies
					// between -1 and 1 and is negated.
					h = -wheel.lerp_angle;
				}
			} else {
				h = 0;
				v = 0;
				b = 1;
			}
		}
	}
}
