/*
 * On start, opens an analytics session, sends one screen view and one event, then closes it.
 */
using UnityEngine;

public class Sample : MonoBehaviour {
	
	
	public CGoogleAnalytics ga;
	
	
	void Start () {
		
		ga.analytics.TrackSession(true);
		
		
		ga.analytics.TrackAppview("SampleScreen");
		ga.analytics.TrackEvent("eventCategory", "eventLabel", "eventAction", 1234);
		
		ga.analytics.TrackSession(false);
	}
	
	void Update () {
	
	}
}
