/*
 * Removes this object after three seconds while the overlay hasn't been hidden yet, otherwise
 * right away.
 */
using UnityEngine;

public class logoback : MonoBehaviour {
	
	void Start () {
	
		
		if(ValraTiaOverlay.isFirst()) {
			Destroy(gameObject, 3f);
		}
		
		if(!ValraTiaOverlay.isFirst()) {
			Destroy(gameObject, 0f);
		}
		
	}
	
	void Update () {
	
	}
}
