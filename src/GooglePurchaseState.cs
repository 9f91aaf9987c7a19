/*
 * Purchase states: purchased, canceled or refunded, numbered 0 to 2.
 */
using UnityEngine;

public enum  GooglePurchaseState  {
	PURCHASED		= 0,
	CANCELED 		= 1,
	REFUNDED		= 2
}
