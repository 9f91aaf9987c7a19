/*
 * Leaderboard collection scope: global or friends only, numbered 0 and 1.
 */
using UnityEngine;

public enum GPCollectionType {
	GLOBAL = 0, 
	FRIENDS = 1,

}
