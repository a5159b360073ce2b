/*
 * Changes one or two components of a GameObject's local rotation, position or scale. Each helper
 * reads the current Vector3, edits it and writes it back, because transform properties return
 * copies and editing those directly would not reach the transform.
 */
using UnityEngine;

// GameObjectのtransformを一部だけ書き換える
public static class MyGameobjectUtil
{
	/// <summary>
	/// The x and y angles are written back as Unity reports them for the current rotation.
	/// </summary>
	public static void SetLocalEulerZ(GameObject obj, float z)
	{
		Vector3 euler = obj.transform.localEulerAngles;
		euler.z = z;
		obj.transform.localEulerAngles = euler;
	}

	public static void SetLocalPositionX(GameObject obj, float x)
	{
		Vector3 pos = obj.transform.localPosition;
		pos.x = x;
		obj.transform.localPosition = pos;
	}

	public static void SetLocalPositionY(GameObject obj, float y)
	{
		Vector3 pos = obj.transform.localPosition;
		pos.y = y;
		obj.transform.localPosition = pos;
	}

	public static void SetLocalPositionXY(GameObject obj, float x, float y)
	{
		Vector3 pos = obj.transform.localPosition;
		pos.x = x;
		pos.y = y;
		obj.transform.localPosition = pos;
	}

	public static void SetLocalScaleXY(GameObject obj, float x, float y)
	{
		Vector3 scale = obj.transform.localScale;
		scale.x = x;
		scale.y = y;
		obj.transform.localScale = scale;
	}
}
