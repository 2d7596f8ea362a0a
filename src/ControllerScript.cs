using UnityEngine;

public class ControllerScript : MonoBehaviour {
	public float musiclevel;
	public float biketimer;
	public int russian;
	public bool bike;
	public int speed;
	// Use this for initialization
	private void Start () {
		
	}
	
	// Update is called once per frame
	private void Update () {

	}

	/// <summary>
	/// Kept across scene loads so volume, language and ride settings outlive each LoadLevel call.
	/// </summary>
	private void Awake () {
		DontDestroyOnLoad (gameObject);
	}
}
