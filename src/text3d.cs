/*
 * Sets the attached text mesh's sorting layer on start, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class text3d : MonoBehaviour {

	public string layer;

	void Start () {
		GetComponent<TextMesh>().renderer.sortingLayerName = layer;
	}
	
	void Update () {
	
	}
}
