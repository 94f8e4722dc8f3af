/*
 * A two-state switch that shows switch_On or switch_Off to match its state; either object may be
 * left unassigned. When startOFF is set, Awake forces the off state. Otherwise the state stays
 * false and both objects keep their scene activation until setSwitch is called.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    public GameObject switch_On;				//ONの時表示するオブジェクト
	public GameObject switch_Off;				//OFFの時表示するオブジェクト
	public bool startOFF = true;				//スタート時にOFFにする

	private bool mIsSwitch;						//スイッチの状態を管理
	private SoundManager mSoundManager;

	public bool isSwitch()
	{
		return this.mIsSwitch;
	}

	/**
	 * スイッチを反転させる
	 */
	public void reverseSwitch()
	{
		this.setSwitch(!this.mIsSwitch);
	}
	
	/**
	 * スイッチを状態をセット
	 */
	public void setSwitch(bool iIsSwitiON)
	{
		if (this.switch_On != null){
			this.switch_On.SetActive(iIsSwitiON);
		}
		if (this.switch_Off != null)
		{
			this.switch_Off.SetActive(! iIsSwitiON); 
		}
		
		this.mIsSwitch = iIsSwitiON;
	}
	
	/**
	 * スイッチをオンにする
	 */
	[ContextMenu("ON")]
	public void setON()
	{
		this.setSwitch(true);
	}
	
	/**
	 * スイッチをオフにする
	 */
	[ContextMenu("OFF")]
	public void setOFF()
	{
		this.setSwitch(false);
	}

	void Awake()
	{
		if(this.startOFF == true)
		{
			this.setSwitch(false);
		}

		this.mSoundManager = SingletonMonoBehaviour<SoundManager>.GetInstance();
	}

}
