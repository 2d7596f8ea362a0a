using UnityEngine;

/// <summary>
/// Moves a prop along x at a random speed and repositions it once it is more than 8 units past
/// the camera.
/// </summary>
public class CarScript : MonoBehaviour {
	public float speed;
	public int type;

	// Use this for initialization
	private void Start () {
		// Per-instance speed in units per second, picked once between 1.2 and 2.0.
		speed = Random.Range (1.2f, 2.0f);
	}
	
	// Update is called once per frame
	private void Update () {
		// Type 0 drifts right and is put back 8 units behind the camera when it gets too far
		// ahead, so it loops past the view.
		if (type == 0) {
			if(transform.position.x - Camera.main.transform.position.x > 8){
				transform.position = new Vector3(Camera.main.transform.position.x -8, transform.position.y, transform.position.z);
			}
			transform.position = new Vector3 (transform.position.x + speed * Time.deltaTime, transform.position.y, transform.position.z);
		}
		// Type 1 drifts left at the same speed.
		if (type == 1) {
			if(Camera.main.transform.position.x - transform.position.x > 8){
				transform.position = new Vector3(Camera.main.transform.position.x + 8, transform.position.y, transform.position.z);
			}
			transform.position = new Vector3 (transform.position.x - speed * Time.deltaTime, transform.position.y, transform.position.z);
		}
	}
}
