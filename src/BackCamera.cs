/*
 * Sets this object's camera background to the color Global supplies, once at Awake.
 */
using UnityEngine;

public class BackCamera : MonoBehaviour
{
	private void Awake()
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null){
			cam.backgroundColor = Global.Instance.GetBackgroundColor();
		}
	}
}
