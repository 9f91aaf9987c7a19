// Stand-in for the screen utility of the native plugin: it computes for real.
using UnityEngine;

public static class PreviewScreenUtil
{
	/// <summary>The screen rectangle, in pixels, of the object's renderer bounds through the main camera.</summary>
	public static Rect getObjectBounds(GameObject go)
	{
		Bounds b = go.GetComponent<Renderer>().bounds;
		Vector3 min = Camera.main.WorldToScreenPoint(b.min);
		Vector3 max = Camera.main.WorldToScreenPoint(b.max);
		return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
	}
}
