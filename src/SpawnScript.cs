/*
 * Drops a random mix of buildings, obstacles, platforms, pickups and cars near this spawner's x
 * whenever a countdown runs out. It then rearms the countdown, halved while the hero's biketimer
 * is above 2.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour {

    public GameObject building1;
    public GameObject building2;
    public GameObject wall;
    public GameObject turret;
    public GameObject card;
    public GameObject coin;
    public GameObject car;
    public GameObject platform;
    public GameObject platform2;
    public float timer = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The timer falls 90 units per second, so a reset of 200..259 lasts about 2.2 to 2.9
        // seconds, or half that when halved.
        timer -= Time.deltaTime * 90;
        if (timer <= 0)
        {
            // Range(1, 5) yields 1..4, so building1 appears 1 time in 4. building2 needs a fresh
            // roll of 2 on the other 3 in 4, about 19% overall.
            if (Random.Range(1, 5) == 1)
            {
                GameObject.Instantiate(building1, new Vector3(this.transform.position.x + Random.Range(2, 5), -3.6f, 15), this.transform.rotation);
            }
            else if (Random.Range(1, 5) == 2)
            {
                GameObject.Instantiate(building2, new Vector3(this.transform.position.x + Random.Range(2, 5), -2.78f, 13), this.transform.rotation);
            }

            // Exactly one of wall (1/2), turret (1/4) or a platform (1/4) spawns, and only the
            // platform case adds a raised pickup roll.
            if (Random.Range(1, 3) == 1)
            {
                GameObject.Instantiate(wall, new Vector3(this.transform.position.x, -4.76f, 10), this.transform.rotation);
            }
            else if (Random.Range(1, 3) == 1)
            {
                GameObject.Instantiate(turret, new Vector3(this.transform.position.x, -4.67f, 10), this.transform.rotation);
            }
            else {
                if (Random.Range(1, 3) == 1)
                {
                    GameObject.Instantiate(platform, new Vector3(this.transform.position.x, -4.1f, 10), this.transform.rotation);
                }
                else {
                    GameObject.Instantiate(platform2, new Vector3(this.transform.position.x, -4.1f, 10), this.transform.rotation);
                }

                // Card chance is 1 in 24; failing that, coin chance is 1 in 14.
                if (Random.Range(1, 25) == 3)
                {
                    GameObject.Instantiate(card, new Vector3(this.transform.position.x, -2.9f, 10), this.transform.rotation);
                }
                else if (Random.Range(1, 15) == 4)
                {
                    GameObject.Instantiate(coin, new Vector3(this.transform.position.x, -2.9f, 10), this.transform.rotation);
                }
            }

            // A second, independent pickup roll at a lower height.
            if (Random.Range(1, 25) == 2)
            {
                GameObject.Instantiate(card, new Vector3(this.transform.position.x, -3.5f, 15), this.transform.rotation);
            }
            else if (Random.Range(1, 15) == 4)
            {
                GameObject.Instantiate(coin, new Vector3(this.transform.position.x, -3.5f, 10), this.transform.rotation);
            }

            if (Random.Range(1, 10) == 3)
            {
                // Cars appear 1 time in 9 at a fixed x with a random height between -3 and -0.7.
                // Half of those add a second car 2 units further left.
                GameObject.Instantiate(car, new Vector3(-9.64f, Random.Range(-3f, -0.7f), 15), this.transform.rotation);
                if (Random.Range(1, 3) == 1)
                {
                    GameObject.Instantiate(car, new Vector3(-11.64f, Random.Range(-3f, -0.7f), 15), this.transform.rotation);
                }
            }

            timer = Random.Range(200, 260);
            if (Camera.main.GetComponent<MainScript>().hero != null && Camera.main.GetComponent<MainScript>().hero.GetComponent<HeroScript>().biketimer > 2)
            {
                timer /= 2;
            }
        }
	}
}
