/*
 * Destroys its own object time seconds after it starts.
 */
using UnityEngine;

public class time_destr : MonoBehaviour {
	public float time;

	void Start () {
		DestroyObject(gameObject, time);
	}

	void Update () {
	
	}
}
