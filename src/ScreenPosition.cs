/*
 * Nine anchor positions in a 3x3 grid, numbered row by row from the top left.
 */
using UnityEngine;

public enum ScreenPosition {
	
	UpperLeft = 0, 
	UpperMiddle =  1,  
	UpperRight = 2, 
	
	Left = 3,
	Middle = 4, 
	Right = 5,
	
	LowerLeft = 6, 
	LowerMiddle =  7,  
	LowerRight = 8
	
}
