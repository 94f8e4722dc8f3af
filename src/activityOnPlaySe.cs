/*
 * Plays onActiovitySe each time this object becomes enabled.
 */
using UnityEngine;

public class activityOnPlaySe : MonoBehaviour
{	
	public SEList onActiovitySe;
	
	private void OnEnable()
	{
		SingletonMonoBehaviour<SoundManager>.GetInstance ().PlaySE ( onActiovitySe );
	}
}
