// Stand-in for the analytics plugin: no hits leave the machine, each one is printed.
using System;
using UnityEngine;

public class CGoogleAnalytics : MonoBehaviour
{
	public Tracker analytics = new Tracker();

	public class Tracker
	{
		public void TrackSession(bool start) { Console.WriteLine("[analytics] session " + (start ? "start" : "end")); }
		public void TrackAppview(string screen) { Console.WriteLine("[analytics] app view " + screen); }

		public void TrackEvent(string category, string label, string action, int value)
		{
			Console.WriteLine("[analytics] event " + category + " / " + label + " / " + action + " = " + value);
		}
	}
}
