/*
 * Displays a coin amount next to a chip sprite and plays a short pop each time the amount is set,
 * scaling from 1.5x down to normal size in 0.2 s.
 */
using UnityEngine;

public class PotBlind : MonoBehaviour
{
	public long mKoin = 0;

	public void SetKoin(long koin){
		mKoin = koin;
		string strKoin = RallatorUtil.FormatCurrency(mKoin);
		transform.Find("LabelKoin").GetComponent<UILabel>().text = strKoin;
		// AddKoin goes through SetKoin, so adding coins pops the chip too.
		ScaleOn();
	}
	
	public void AddKoin(long koin){
		long koinNew = mKoin + koin;
		SetKoin( koinNew );
	}
	
	public void SetPostion(Vector2 pos){
		float width = transform.Find("SpriteChip").GetComponent<UISprite>().width;
		transform.localPosition = new Vector2(pos.x + width/4, pos.y);
	}

	public Vector2 GetSize(){
		float w1 = transform.Find("SpriteChip").GetComponent<UISprite>().width;
		float size1 = GetComponent<UISprite>().width + w1/2;
		float size2 = GetComponent<UISprite>().height;
		return new Vector2(size1, size2);
	}

	public void setSprite(string sName){
		UISprite sp = transform.Find("SpriteChip").GetComponent<UISprite>();
		sp.spriteName = sName;
	}

	public void ScaleOn(){
		TweenScale tween = GetComponent<TweenScale>();
		// Rewinding before setting from and to restarts the pop even if an earlier one is still
		// playing.
		tween.ResetToBeginning();
		tween.from = new Vector3(1.5f,1.5f,1.5f);
		tween.to = new Vector3(1f, 1f,1f);
		tween.duration = 0.2f;
		tween.PlayForward();
	}

	public void OnScaleDone(){
	}



}
