/*
 * Real-time message delivery mode: reliable 0 or unreliable 1.
 */
using UnityEngine;

public enum GP_RTM_MessageType {
	Reliable = 0,
	Unreliable = 1
}
