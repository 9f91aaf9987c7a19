/*
 * Holds a reference to a text mesh and has no behaviour of its own.
 */
using UnityEngine;

public class text_fx_score : MonoBehaviour {

	public TextMesh text;
	
	void Start () {
		
	}
	
	void Update () {

	}
}
