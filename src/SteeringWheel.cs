/*
 * On-screen steering wheel turned by dragging. Each drag adds the change in bearing between the
 * pointer and the wheel centre to total_angle and rotates the image. Once the pointer is released,
 * Update turns the wheel back to zero. MyInput reads lerp_angle, total_angle divided by max_angle,
 * as the steering value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SteeringWheel : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {
	
	private Image image;
	private float prev_angle;
	public float total_angle;
	public float lerp_angle;
	private bool released = true;
	public float return_speed = 300;
	public float max_angle = 360;

	// Use this for initialization
	void Start () {
		image = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		if (released && total_angle > 0) {
		   // Moves toward zero without overshooting: return_speed 300 at 60 fps turns about 5
		   // degrees a frame and lands on 0 when less than that remains.
		   if(total_angle>Time.deltaTime*return_speed){
				total_angle -= Time.deltaTime * return_speed;
			}else{
				total_angle=0;
			}
			image.rectTransform.rotation = Quaternion.Euler(0, 0, total_angle);
		}
		if (released && total_angle < 0) {
			if(total_angle<-Time.deltaTime*return_speed){
				total_angle += Time.deltaTime * return_speed;
			}else{
				total_angle=0;
			}
			image.rectTransform.rotation = Quaternion.Euler(0, 0, total_angle);			
		}
		lerp_angle = total_angle / max_angle;
	}

	public void OnPointerDown(PointerEventData data) {
		prev_angle = PointPairToBearingDegrees (data.position, new Vector2 (image.rectTransform.position.x, image.rectTransform.position.y));
		released = false;
	}

	public void OnDrag(PointerEventData data) {
		released = false;
		float cur_angle = PointPairToBearingDegrees (data.position, new Vector2 (image.rectTransform.position.x, image.rectTransform.position.y));
		float diff_angle = cur_angle - prev_angle;
		prev_angle = cur_angle;
		// A step that would reach ±max_angle is dropped, but prev_angle has already moved, so the
		// next step starts from the new bearing.
		if (total_angle + diff_angle < max_angle && total_angle + diff_angle > -max_angle) {
			// Steps of 10 degrees or more are ignored. This discards the jump when the bearing
			// wraps, for example 359 to 1 giving -358.
			if(Mathf.Abs(diff_angle)<10){
				total_angle += diff_angle;
			}
			image.rectTransform.rotation = Quaternion.Euler(0, 0, total_angle);
		}
	}
	
	public void OnPointerUp(PointerEventData data) {
		released = true;
	}
	
	private float PointPairToBearingDegrees(Vector2 startingPoint, Vector2 endingPoint) {
		Vector2 vector = new Vector2(endingPoint.x - startingPoint.x, endingPoint.y - startingPoint.y);
		var angle = Mathf.Atan2(vector.y, vector.x);
		var degrees = 180 * angle / Mathf.PI;
		// Maps atan2's -180..180 range to (0, 360], with 0 becoming 360.
		degrees = degrees > 0 ? degrees : 360 + degrees;
		return degrees;
	}
}
