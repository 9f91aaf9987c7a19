/*
 * Game request kinds: gift or wish; numbering starts at 1, not 0.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1, 
	TYPE_WISH = 2
}
