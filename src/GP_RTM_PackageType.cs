/*
 * Real-time package delivery mode, with the same values as the message type enum.
 */
using UnityEngine;

public enum GP_RTM_PackageType {
	RELIABLE = 0,
	UNRELIABLE = 1

}
