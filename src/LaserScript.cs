/*
 * Moves the laser along x at speed times 0.008 units per second. It moves only while
 * MainScript.speed is below 60, the run is live, time is not paused and the hero is not in bike
 * mode. At speed 50 that is 0.4 units per second.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {
	public GameObject hero;
	// Use this for initialization
	private void Start () {
		hero = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	private void Update () {
		if (Camera.main.GetComponent<MainScript> ().speed < 60.0f && !Camera.main.GetComponent<MainScript> ().lose && Time.timeScale != 0 && hero.GetComponent<HeroScript>().biketimer < 2) {
			transform.position = new Vector3 (transform.position.x + Camera.main.GetComponent<MainScript> ().speed * 0.008f * Time.deltaTime, transform.position.y, transform.position.z);
		}
	}
}
