/*
 * Shows one background from LIST_BACKGROUND per field and forwards per-frame updates only to that
 * one. ChangeField picks the entry, hides the rest and calls BgInit on the new one;
 * UpdateBackground then drives BgUpdate on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Background : MonoBehaviour
{
	public List<BaseBackground> LIST_BACKGROUND;

	private FieldId.ID mFieldId;
	private BaseBackground mActiveBackground;

	//背景を設定
	public void ChangeField(FieldId.ID id)
	{
		// Reselecting the current field keeps the running background as it is, with no BgInit
		// restart.
		if (mActiveBackground != null && mFieldId == id){
			return;
		}
		mFieldId = id;

		// The enum value is the list index; an index past the end falls back to entry 0, and a
		// negative one matches nothing and leaves every entry hidden.
		int index = (int)id;
		if (index >= LIST_BACKGROUND.Count){
			index = 0;
		}
		//全非表示
		mActiveBackground = null;
		for (int i = 0; i < LIST_BACKGROUND.Count; i++){
			if (i == index){
				LIST_BACKGROUND[i].gameObject.SetActive(true);
				mActiveBackground = LIST_BACKGROUND[i];
			}else{
				LIST_BACKGROUND[i].gameObject.SetActive(false);
			}
		}
		if (mActiveBackground != null){
			mActiveBackground.BgInit();
		}
	}

	//毎フレーム更新
	public void UpdateBackground(float deltaTime)
	{
		if (mActiveBackground != null){
			mActiveBackground.BgUpdate(deltaTime);
		}
	}
}
