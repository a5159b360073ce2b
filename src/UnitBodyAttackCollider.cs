/*
 * Applies body-contact damage from a unit's attack collider to another unit. It caches its owner
 * by walking three parents up to a BaseUnit and finds the struck unit two parents above the other
 * collider. On a valid hit it draws the attacker in front, adds a combo and applies the attacker's
 * current body power, effect and sound.
 */
using UnityEngine;

public class UnitBodyAttackCollider : MonoBehaviour
{
	private BaseUnit mUser;

	//他オブジェクトに接触
	private void OnTriggerEnter2D(Collider2D collision)
	{
		// The owner is looked up only until found, then reused.
		if (mUser == null){
			//未登録の場合
			var bodyObj = gameObject.transform.parent;
			if (bodyObj != null){
				var armsObj = bodyObj.parent;
				if (armsObj != null){
					var unitObj = armsObj.parent;
					if (unitObj != null){
						var unit = unitObj.gameObject.GetComponent<BaseUnit>();
						if (unit != null){
							//発見
							mUser = unit;
						}
					}
				}
			}
		}
		if (mUser == null){
			return;
		}
		var target = collision.gameObject.transform.parent;
		if (target != null){
			var parent = target.parent;
			if (parent != null){
				//ユニットへのダメージ処理
				var unit = parent.gameObject.GetComponent<BaseUnit>();
				// Self-hits and units that are muteki are skipped, so neither the draw order nor
				// the combo changes for them.
				if (unit != null && mUser != unit && !unit.IsMuteki()){
					// The attacker gets order value 1 and the victim 0, so the attacker is drawn
					// over the unit it just hit.
					mUser.SetOrderInLayerValue(1);
					unit.SetOrderInLayerValue(0);
					mUser.AddCombo();
					unit.AddDamage(mUser.GetNowBodyPower(), mUser.IsLeft(), mUser.GetNowAttackEffect(), mUser.GetNowAttackSound());
				}
			}
		}
	}
}
