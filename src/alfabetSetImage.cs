/*
 * Cuts LoadImage's AlfabetTexture into 26 sprites of 95×170, seven per row, and shows the one at
 * startPoint.
 */
using UnityEngine;
public class alfabetSetImage : MonoBehaviour {
	public Gimmick_checkTapCount　mGimmickImage;
	public int startPoint;
	// Use this for initialization
	void Awake () {
		mGimmickImage.mSpriteNumber = new Sprite[26];
		for(int i = 0 ; i < mGimmickImage.mSpriteNumber.Length ;i++){
			// Index 9 is column 2, row 1, which gives x 190 and y 340; rows step down from y 510.
			Sprite mNumberSprite = Sprite.Create (
				SingletonMonoBehaviour<LoadImage>.GetInstance().AlfabetTexture,
				new Rect (
					i%7*95,//x
					510-(i/7*170),//y
					95,//width
					170//height
				),
				new Vector2 (0.5f,0.5f),
				1.8f//PixelPerUnit
			);
			mNumberSprite.name = i.ToString();
			mGimmickImage.mSpriteNumber [i] = mNumberSprite;
		}
		mGimmickImage.mSpriteRenderer.sprite = mGimmickImage.mSpriteNumber [startPoint];
		mGimmickImage.countNum = startPoint;
	}
}
