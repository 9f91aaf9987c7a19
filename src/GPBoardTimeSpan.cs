/*
 * Leaderboard time spans; values run opposite to declaration order, with today being 0.
 */
using UnityEngine;

public enum GPBoardTimeSpan {
	ALL_TIME = 2,
  	WEEK = 1,
  	TODAY = 0


}
