/*
 * A component holding one public clickable flag and no behaviour.
 */
using UnityEngine;

public class ScreenDistance : MonoBehaviour {
	public bool clickable;
}
