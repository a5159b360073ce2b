using UnityEngine;

/// <summary>
/// [金]コイン: picked up by a unit, it heals when RECOVERY_FLG is set, else adds coins equal to
/// its damage value (BulletAttackCollider does the pick-up).
/// </summary>
public class BulletCoin : BaseBullet
{
    public bool RECOVERY_FLG;       //回復コインかどうか

    //============================================================
    // +弾IDを得る
    //============================================================
    protected override BulletId.ID SubGetBulletId()
    {
        return BulletId.ID.COIN;
    }
    //============================================================
    // +お金かどうか
    //============================================================
    protected override bool SubIsMoney()
    {
        return true;
    }
    //============================================================
    // +攻撃力（枚数）を得る
    //============================================================
    protected override int SubGetDamagePower()
    {
        return GetParam().mDamage;
    }
    //============================================================
    // +当たった時
    //============================================================
    protected override void SubDoHitReaction()
    {
        //拾われたら消える
        SetObjEnable(false);
    }
}
