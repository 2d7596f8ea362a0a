/*
 * Lets the player tap a passing marker. Contact with a Point-tagged trigger arms active and a
 * PointBlue one arms badactive; a mouse press while armed changes MainScript.speed, destroys the
 * marker and spawns a feedback object.
 */
using UnityEngine;

public class PointScript : MonoBehaviour {

    /// <summary>
    /// At most one flag is true, since each place that sets one clears the other.
    /// </summary>
    public bool active = false;
    public bool badactive = false;
    public GameObject point;
    public GameObject plus;
    public GameObject minus;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Camera.main.GetComponent<MainScript>().lose == false)
        {
            if (active == true)
            {
                badactive = false;
                if (Input.GetMouseButtonDown(0))
                {
                    // Integer Random.Range excludes its maximum, so the speed changes by 5 to 9.
                    Camera.main.GetComponent<MainScript>().speed += Random.Range(5, 10);
                    GameObject.Destroy(point);
                    // The plus feedback spawns at a random x between -3.24 and -2.56 at a fixed y.
                    GameObject.Instantiate(plus, new Vector2(Random.Range(-3.24f, -2.56f), -5.368741f), this.transform.rotation);
                    active = false;
                }
            }
            if (badactive == true)
            {
                active = false;
                if (Input.GetMouseButtonDown(0))
                {
                    Camera.main.GetComponent<MainScript>().speed -= Random.Range(5, 10);
                    GameObject.Destroy(point);
                    GameObject.Instantiate(minus, new Vector2(Random.Range(-4.33f, -3.3f), -5.368741f), this.transform.rotation);
                    badactive = false;
                }
            }
        }
	}

    void OnTriggerEnter2D (Collider2D myCol){
        if (myCol.tag == "Point")
        {
            active = true;
            badactive = false;
            point = myCol.gameObject;
        }

        if (myCol.tag == "PointBlue")
        {
            badactive = true;
            active = false;
            point = myCol.gameObject;
        }
    }

    /// <summary>
    /// Leaving the trigger disarms it, so a click after the marker has passed has no effect.
    /// </summary>
    void OnTriggerExit2D(Collider2D myCol)
    {
        if (myCol.tag == "Point")
        {
            active = false;
        }
        if (myCol.tag == "PointBlue")
        {
            badactive = false;
        }
    }
}
