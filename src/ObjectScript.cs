using UnityEngine;

/// <summary>
/// Hides this object's sprite once the round is lost. The object itself stays in the scene.
/// </summary>
public class ObjectScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Camera.main.GetComponent<MainScript>().lose == true)
        {
            this.GetComponent<SpriteRenderer>().enabled = false;
        }
	}
}
