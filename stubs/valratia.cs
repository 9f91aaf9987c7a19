// Stand-in for the cross-promotion overlay (an ad service) on the object named "ValraTia". It has
// no server: it prints what it would show, and a tap on it closes it through ValraTiaOverlay.Hide,
// as the user's close does.
using System;
using UnityEngine;

public class valratia : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		Console.WriteLine("[overlay] cross-promotion shown");
	}

	public void LoadConfig() { Console.WriteLine("[overlay] no config to load here"); }

	public void setSpriteExit() { Console.WriteLine("[overlay] cross-promotion shown with its exit picture"); }

	void Update()
	{
		if (!Input.GetMouseButtonDown(0))
			return;
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
		if (hit.collider != null && hit.collider.gameObject == gameObject)
		{
			Console.WriteLine("[overlay] closed");
			Type.GetType("ValraTiaOverlay, Game").GetMethod("Hide").Invoke(null, null);
		}
	}
}
