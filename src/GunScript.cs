/*
 * Fires bullets at the Player-tagged object on a cooldown while it is within 7 units and the run
 * is not lost, playing the shot clip and enabling the Animator for the shot. The Animator is
 * switched off again once the run is lost or the target is more than 7 units away.
 */
using UnityEngine;

public class GunScript : MonoBehaviour {
	public float timer;
	public AudioClip shoot;
	public GameObject hero;
	public GameObject controller;

	public GameObject bullet;

	// Use this for initialization
	private void Start () {
		
	}

	// Update is called once per frame
	private void Update () {
		controller = GameObject.FindGameObjectWithTag ("Controller");
		if (controller != null) {
			GetComponent <AudioSource>().volume = controller.GetComponent<ControllerScript>().musiclevel;
		}

		hero = GameObject.FindGameObjectWithTag ("Player");

		// The timer falls by 60 per second, so the reset value of 125 gives roughly 2.1 seconds
		// between shots.
		timer -= Time.deltaTime * 60.0f;
		if (timer <= 0) {
			if(Vector2.Distance(hero.transform.position,transform.position) < 7.0f && !Camera.main.GetComponent<MainScript>().lose){
				GetComponent<Animator> ().enabled = true;
				GetComponent<AudioSource>().PlayOneShot(shoot);
				Instantiate(bullet,new Vector3(transform.position.x,transform.position.y+0.15f,transform.position.z+1),transform.rotation);
				timer = 125;
			}
		}
		if (Camera.main.GetComponent<MainScript> ().lose || Vector2.Distance (hero.transform.position, transform.position) > 7.0f) {
			GetComponent<Animator> ().enabled = false;
		}
	}
}
