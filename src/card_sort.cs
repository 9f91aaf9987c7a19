/*
 * Lays the child cards out in a horizontal row and scrolls them by dragging, keeping the scroll
 * offset between -max and 0. It also shows the saved money and removes the gift object once its
 * flag is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class card_sort : MonoBehaviour {

	public List<GameObject> cards;
	public Vector2 old_mp;
	public float curX;
	public float width;

	public float max;
	public TextMesh money;

	public GameObject gift;

	void Start () {
		cards = new List<GameObject>();
		foreach (Transform child in transform)
			cards.Add(child.gameObject);
		for (int i = 0; i < cards.Count; i ++)
		{
			// Each card is pushed right by i * width + 0.3; for example, with width 2 the third
			// card moves 4.3.
			cards[i].transform.localPosition = new Vector3(cards[i].transform.localPosition.x + (i * width + 0.3f), cards[i].transform.localPosition.y, 0);
		}
		// Scrolling stops at the third card from the end, so at least three children are required.
		max = cards[cards.Count - 3].transform.localPosition.x;
	}

	void LateUpdate ()
	{
		if (money != null)
		{
			money.text = GameState.money.ToString("# ##0"); 
			if (PlayerPrefs.GetInt("gift") == 1)
			Destroy (gift);
		}
	}

	void Update () {
		Vector2 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		if (Input.GetMouseButtonDown(0))
			old_mp = mp;
		if (Input.GetMouseButton(0))
		{
			float delta = mp.x - old_mp.x;
			curX += delta;
			if (curX > 0)
				curX = 0;
			if (curX < -max)
				curX = -max;

			if (curX < 0)
			if (curX > -max)
			{
				for (int i = 0; i < cards.Count; i ++)
				{
					cards[i].transform.localPosition = new Vector3(cards[i].transform.localPosition.x + delta, cards[i].transform.localPosition.y, 0);
				}
			}
			// The offset is resynced from the first card's actual position after each drag step.
			curX = cards[0].transform.localPosition.x;
			old_mp = mp;
		}
	}
}
