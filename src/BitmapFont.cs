/*
 * Writes a string and a colour into the Text on the same GameObject, looking that Text up again on
 * each call.
 */
using UnityEngine;
using UnityEngine.UI;

// ビットマップフォントの文字列（同じオブジェクトのTextで描く）
public class BitmapFont : MonoBehaviour
{
	// 文字列の更新
	public void UpdateString(string str)
	{
		GetComponent<Text>().text = str;
	}

	// 色の設定
	public void SetColor(Color color)
	{
		GetComponent<Text>().color = color;
	}
}
