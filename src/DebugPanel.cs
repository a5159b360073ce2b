using UnityEngine;

// デバッグ表示パネル（デバッグ時のみシーンが表示する）
public class DebugPanel : MonoBehaviour
{
}
