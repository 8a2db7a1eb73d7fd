/*
 * Third-person camera that follows a target, by default the object named "CoM". Each frame it
 * eases its yaw and height toward the target's, then places itself distance units behind along the
 * eased yaw and looks at the target. The static lower flag drops the height to one unit above the
 * target.
 */
using UnityEngine;

[AddComponentMenu("Camera/3RDPerson Camera")]
public class PlayerCamera : MonoBehaviour {
	
	private Transform target;

	public static PlayerCamera instance;
	public float distance = 15.0f;
	public float height = 5.0f;
	public float defaultHeight = 5.0f;
	public float heightDamping = 3.0f;
	public float rotationDamping = 3.0f;
	public static bool lower = false;
	
	/// <summary>
	/// instance stays null until Start has found the target.
	/// </summary>
	void Awake () { instance = null; }
	void Start () {
		instance = this;
		target = GameObject.Find ("CoM").transform;
	}

	public void SetCamTarget(Transform cam_target){
		target = cam_target;
	}
	
	void Update() 
	{
		if (target) 
		{
			float wantedRotationAngle = target.eulerAngles.y;
			float wantedHeight = target.position.y + height;
			
			if (lower) {
				wantedHeight = target.position.y + 1;
			}
			
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			
			// Each frame closes damping*deltaTime of the gap, so damping 3 at 0.02 s moves 6%
			// closer, which makes the camera lag smoothly.
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
			
			Vector3 pos = target.position;
			pos -= currentRotation * Vector3.forward * distance;
			pos.y = currentHeight;
			
			transform.position = pos;
			transform.LookAt (target);
			
		} 
	}

}
