/*
 * Scales the object so its on-screen width equals XMaxSize percent of screen width, at Awake and
 * optionally every physics step.
 */
using UnityEngine;


public class XScaleModifayer : MonoBehaviour {

	public float XMaxSize = 10;
	public bool scaleDownOnly = false;
	public bool calulateStartOnly = false;
	
	
	void Awake () {
		Calculate();
	}
	
	void FixedUpdate () {
		if(!calulateStartOnly) {
			Calculate();
		}
	}
	
	public void Calculate() {
		
		
		Rect bounds = PreviewScreenUtil.getObjectBounds(gameObject);
		float tx = (Screen.width/100.0f) * XMaxSize;
		if(bounds.width < tx && scaleDownOnly) {
			return;
		}
		
		// With an 800-pixel screen and XMaxSize 10, the target is 80; bounds 40 wide double
		// localScale.
		float scale = tx / bounds.width;
		transform.localScale *= scale;
	}
}
