using UnityEngine;

// チュートリアル掲示板（シーンが表示・非表示を切り替えるだけ）
public class TutorialBoard : MonoBehaviour
{
}
