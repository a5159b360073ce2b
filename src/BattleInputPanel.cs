/*
 * Relays pointer-down, drag and release events to the battle scene manager, passing each pointer
 * position mapped through this object's inverse transform so the manager gets panel-local
 * coordinates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BattleInputPanel : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before any touch event arrives, since every handler calls it.
    /// </summary>
    public BattleSceneManager BATTLE_SCENE_MANAGER;

    public BattleInputPanel()
    {
    }

    public void OnTouchBegan(BaseEventData data)
    {
        var pointer = data as PointerEventData;
        // The Vector2 assignment drops the z of the transformed point.
        Vector2 localPosition = transform.InverseTransformPoint(pointer.position);
        BATTLE_SCENE_MANAGER.TouchBegan(localPosition);
    }

    public void OnTouchMove(BaseEventData data)
    {
        var pointer = data as PointerEventData;
        Vector2 localPosition = transform.InverseTransformPoint(pointer.position);
        BATTLE_SCENE_MANAGER.TouchMove(localPosition);
    }

    public void OnTouchEnd(BaseEventData data)
    {
        var pointer = data as PointerEventData;
        Vector2 localPosition = transform.InverseTransformPoint(pointer.position);
        BATTLE_SCENE_MANAGER.TouchEnd(localPosition);
    }
}
