/*
 * Achievement kinds: standard or incremental, numbered 0 and 1.
 */
using UnityEngine;

public enum GPAchievementType {
	TYPE_STANDARD = 0, 
	TYPE_INCREMENTAL = 1,



}
