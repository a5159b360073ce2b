/*
 * Sets an Image's alpha while keeping its red, green and blue.
 */
using UnityEngine;
using UnityEngine.UI;

// Image操作の便利関数
public static class MyImageUtil
{
	// 不透明度の設定
	public static void SetOpacity(Image image, float opacity)
	{
		Color color = image.color;
		color.a = opacity;
		image.color = color;
	}
}
