/*
 * Moves a GameObject or Transform to a point pinned to a screen edge, corner or centre, keeping
 * the object's current depth in front of the camera. Every overload ends up in DoScreenPlacement,
 * which turns a pixel position into a world position with ScreenToWorldPoint and writes only the
 * position, leaving rotation and scale alone. The offset counts pixels inward from the chosen
 * edge, so its meaning depends on the anchor.
 */
using UnityEngine;

public static class ScreenPlacementExtension
{	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position) 
	{
		// Overloads without a camera use Camera.main, and those without an offset use zero pixels.
		ScreenPlacement(target, position, new Vector2(0, 0), Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) 
	{
		ScreenPlacement(target, position, new Vector2(0, 0), renderingCamera);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) 
	{
		target.ScreenPlacement(position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position) 
	{
		ScreenPlacement(target, position, new Vector2(0, 0), Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) 
	{
		ScreenPlacement(target, position, new Vector2(0, 0), renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) 
	{
		target.ScreenPlacement(position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	
	
	
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) 
	{
		Vector3 tmpPos = Vector3.zero;
		// The depth is only the z difference between object and camera, so it equals the object's
		// true distance only when the camera faces straight along world z.
		float distance = -renderingCamera.transform.position.z + target.position.z;
		
		switch (position) 
		{
		case ScreenPosition.UpperLeft:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.UpperMiddle:
			// Width and height halves use integer division, so 801 pixels gives 400. For example,
			// on an 800 by 600 screen, UpperRight with offset (10, 20) maps to screen point (790,
			// 580); upper and middle rows subtract y, and lower rows add it.
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.UpperRight:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.Left:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, (Screen.height/2) - pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.Middle:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, (Screen.height/2) - pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.Right:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, (Screen.height/2) - pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.LowerLeft:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.LowerMiddle:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width/2 + pixelsFromEdge.x, pixelsFromEdge.y, distance));
			break;
			
		case ScreenPosition.LowerRight:
			tmpPos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, distance));
			break;
		}
		
		// A position value matching no case leaves tmpPos at zero, which puts the object at the
		// world origin.
		target.transform.position = tmpPos;
	}
}
