/*
 * Banner ad size choices, numbered from 1 rather than 0.
 */
using UnityEngine;

public enum GADBannerSize
{
	BANNER            = 1,
	SMART_BANNER      = 2,
	FULL_BANNER       = 3,
	LEADERBOARD       = 4,
	MEDIUM_RECTANGLE  = 5,
}
