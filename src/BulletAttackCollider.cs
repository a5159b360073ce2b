/*
 * Applies a bullet's hit to the unit it touches. On first contact it walks three parents up
 * (collider, body, arms, bullet) to find and cache the BaseBullet, and finds the struck BaseUnit
 * two parents above the other collider. Coin bullets heal or give coins; other bullets damage
 * units that are not muteki and credit a combo to the shooter.
 */
using UnityEngine;

public class BulletAttackCollider : MonoBehaviour
{
	private BaseBullet mBullet;

	//他オブジェクトに接触
	private void OnTriggerEnter2D(Collider2D collision)
	{
		// The owning bullet is cached, so the parent walk happens only until a BaseBullet is
		// found.
		if (mBullet == null){
			//未登録の場合
			var bodyObj = gameObject.transform.parent;
			if (bodyObj != null){
				var armsObj = bodyObj.parent;
				if (armsObj != null){
					var bulletObj = armsObj.parent;
					if (bulletObj != null){
						var bullet = bulletObj.gameObject.GetComponent<BaseBullet>();
						if (bullet != null){
							//発見
							mBullet = bullet;
						}
					}
				}
			}
		}
		if (mBullet == null){
			return;
		}
		// Hits are ignored while the bullet cannot hit or has no user, and a shooter never hits
		// itself.
		if (!mBullet.IsAbleHit() || mBullet.GetUser() == null){
			return;
		}
		var target = collision.gameObject.transform.parent;
		if (target != null){
			var parent = target.parent;
			if (parent != null){
				//ユニットへのダメージ処理
				var unit = parent.gameObject.GetComponent<BaseUnit>();
				if (unit != null && mBullet.GetUser() != unit){
					if (mBullet.IsMoney()){
						//コイン
						var coin = mBullet.GetComponent<BulletCoin>();
						// A money bullet without a BulletCoin component does nothing and gets no
						// hit reaction.
						if (coin != null){
							if (coin.RECOVERY_FLG){
								//回復
								unit.RecoveryLife(0.02f, EffectId.ID.PUNCH, SoundId.ID.SE_RECOVERY);
							}else{
								//コイン
								unit.AddCoin(mBullet.GetDamagePower());
							}
							mBullet.DoHitReaction();
						}
					}else{
						//攻撃
						if (!unit.IsMuteki()){
							mBullet.GetUser().AddCombo();
							unit.AddDamage(mBullet.GetDamagePower(), mBullet.IsLeft(), mBullet.GetDamageEffect(), mBullet.GetDamageSound());
							mBullet.DoHitReaction();
						}
					}
				}
			}
		}
	}
}
