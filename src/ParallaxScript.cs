/*
 * Scrolls a scenery object left each frame while the game is neither lost nor paused. Its speed is
 * picked from the hero's biketimer, and the object is removed once it drifts far from the camera.
 */
using UnityEngine;

public class ParallaxScript : MonoBehaviour {

    public float speed;
    public float constant;
    public float constant2;

    public GameObject pol;
    public int type;

	// Use this for initialization
	void Start () {
        // Scales constant by MainScript.speed / 100. This value stays in use only while no hero
        // exists, because Update otherwise replaces it.
        speed = constant * Camera.main.GetComponent<MainScript>().speed/100;
	}
	
	// Update is called once per frame
	void Update () {
        if (Camera.main.GetComponent<MainScript>().lose == false && Camera.main.GetComponent<MainScript>().pause == false)
        {
            if (Camera.main.GetComponent<MainScript>().hero != null)
            {
                // A biketimer below 2 selects constant, and 2 or more selects constant2.
                if (Camera.main.GetComponent<MainScript>().hero.GetComponent<HeroScript>().biketimer < 2)
                {
                    speed = constant;
                }
                else {
                    speed = constant2;
                }
            }
            this.transform.position = new Vector3(this.transform.position.x - speed * Time.deltaTime, this.transform.position.y, this.transform.position.z);

            // Only horizontal distance counts, since the object's own y replaces the camera's.
            // Type 1 objects skip this removal.
            if (Vector2.Distance(this.transform.position, new Vector2(Camera.main.transform.position.x, this.transform.position.y)) > 30 && this.type != 1)
            {
                GameObject.Destroy(this.gameObject);
            }

            if (type == 1)
            {
                // Type 1 wraps around: past x -8.26 it spawns pol at x -1.58, z 6, with the same
                // y, then destroys itself.
                if (this.transform.position.x < -8.26f)
                {
                    GameObject.Instantiate(pol, new Vector3(-1.58f, this.transform.position.y, 6f), this.transform.rotation);
                    GameObject.Destroy(this.gameObject);
                }
            }


        }
	}

    void OnTriggerEnter2D(Collider2D myCol)
    {
        // Bullets that touch scenery are destroyed.
        if (myCol.tag == "Bullet")
        {
            GameObject.Destroy(myCol.gameObject);
        }
    }
}
