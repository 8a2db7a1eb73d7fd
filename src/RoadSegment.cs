/*
 * Endless road built from six pieces in road, each parented to one of six slots spaced
 * segment_length apart. The object slides toward -z. After one segment of travel it snaps back to
 * the "reposition" marker, destroys the nearest piece, shifts the others one slot nearer and fills
 * the far slot with a new piece.
 */
using UnityEngine;

public class RoadSegment : MonoBehaviour {

	public float segment_length;
	public Vector3 spawn_rotation_euler;	
	public string from_city;
	public string to_city;
	public float total_distance_m;
	public float speed = 10;
	public GameObject[] segments;
	public GameObject[] road;
	public GameObject[] positions;
	public GameObject[] special;
	public int[] special_meters;
	public bool final_of_race;
	private Transform reposition;
	private int[] numbers = new int[] {2,2,2,2,2,0};
	private int i = 0;
	private int special_i = 0;


	// Use this for initialization
	void Start () {
		reposition = GameObject.Find ("reposition").transform;
		// This loop's i is local and leaves the cycle counter field untouched.
		for (int i=0;i<positions.Length;i++) {
			positions[i].transform.localPosition = new Vector3(0,0,i*segment_length);
		}
	}
	
	// Update is called once per frame
	void Update () {

		int num;		
		Vector3 pos = transform.position;
		if (pos.z > -segment_length) {
			transform.Translate (0, 0, -speed * Time.deltaTime);
		} else {
			transform.position = reposition.transform.position;
			Destroy(road[0]);
			road[0] = road[1];
			road[1] = road[2];
			road[2] = road[3];
			road[3] = road[4];
			road[4] = road[5];
			// A 0 entry marks the end of the table and restarts it. With these values num is
			// always 2, so segments[1] is used.
			num = numbers[i++];
			if(num==0){
				i=0;
				num = numbers[i++];
			}
			
			// A special piece replaces the normal one once EndlessCore's distance passes its
			// entry. A 0 entry stops specials, because special_i never moves past it.
			if (special_meters[special_i]!=0 && EndlessCore.instance.distance>special_meters[special_i]) {
				road[5] = (GameObject)Instantiate(special[special_i],positions[0].transform.position,Quaternion.Euler(spawn_rotation_euler));
				special_i++;
			}else{
				road[5] = (GameObject)Instantiate(segments[num-1],positions[0].transform.position,Quaternion.Euler(spawn_rotation_euler));
			}
			
			// Each piece is reparented and zeroed so it sits one slot nearer. The new piece,
			// created at slot 0, ends up in slot 5.
			road[5].transform.parent = positions[5].transform;
			road[4].transform.parent = positions[4].transform;
			road[3].transform.parent = positions[3].transform;
			road[2].transform.parent = positions[2].transform;
			road[1].transform.parent = positions[1].transform;
			road[0].transform.parent = positions[0].transform;
			road[5].transform.localPosition = Vector3.zero;
			road[4].transform.localPosition = Vector3.zero;
			road[3].transform.localPosition = Vector3.zero;
			road[2].transform.localPosition = Vector3.zero;
			road[1].transform.localPosition = Vector3.zero;
			road[0].transform.localPosition = Vector3.zero;
		}

	}
}
