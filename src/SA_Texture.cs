/*
 * Exposes its renderer's main texture; Awake copies the material so texture changes stay on this
 * object.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {

	public Texture texture  {
		get {
			return GetComponent<Renderer>().material.mainTexture;
		} 

		set {
			GetComponent<Renderer>().material.mainTexture = value;
		}
	}

	void Awake() {
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}

}
