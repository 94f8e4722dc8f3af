/*
 * On Start, plays the game-over BGM and fades the sprite's alpha in over time seconds. It then
 * stops the BGM, waits while GameOverFlg stays true, and changes scene to GAMEOVER.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {
	public float time;
	public bool GameOverFlg;
	public SpriteRenderer mSpriteRenderer;
	float alpha;

	public void Start()
	{
		StartCoroutine (GameOverAnimation ());
	}

	IEnumerator GameOverAnimation()
	{
		SingletonMonoBehaviour<SoundManager>.GetInstance ().PlayBGM (BGMList.GAME_OVER, 0.5f,1f);
		while(alpha<1)
		{
			// Each frame adds deltaTime/time. Example: time 2 at 60 fps takes about 120 frames to
			// reach 1.
			alpha += Time.deltaTime / time;
			mSpriteRenderer.color = new Color (mSpriteRenderer.color.r, mSpriteRenderer.color.g, mSpriteRenderer.color.b, alpha);
			yield return null;
		}
		// Raised once the sprite is opaque; the scene change waits until the flag is false again.
		GameOverFlg = true;
		SingletonMonoBehaviour<SoundManager>.GetInstance().StopBGM(3f);
		while(GameOverFlg)
		{
			yield return null;
		}
		SingletonMonoBehaviour<SceneManager>.GetInstance ().changeScene (Scene.GAMEOVER);
	}
}
