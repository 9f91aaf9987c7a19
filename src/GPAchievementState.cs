/*
 * Achievement visibility states: unlocked, revealed or hidden, numbered 0 to 2.
 */
using UnityEngine;

public enum GPAchievementState {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}
