/*
 * Passes every tap event to the nearest BRMenu on this object or an ancestor, with itself as the
 * button. The search runs in Awake and again on each event while no menu has been found, so a menu
 * that appears later is still picked up. SetMenu(BRMenu) sets the menu directly instead of
 * searching.
 */
using UnityEngine;

public class MenuButtonGroup : ButtonGroup {

	private BRMenu mMenu;
	
	public override void TapDown(TapBehaviour iTapBehaviour){
		base.TapDown(iTapBehaviour);
		// -- 親メニューのAwake時に呼び出すと楽
		if(!mMenu){ 
			SetMenu();
		}
		
		// -- 親メニューに処理を移動させる
		if(!mMenu){
			Debug.Log("nothing parent menu");
		}else{
			mMenu.OnButtonActionHandler(this);
		}
	}
	
	public override void TapUp(TapBehaviour iTapBehaviour){
		base.TapUp(iTapBehaviour);
		// -- 親メニューのAwake時に呼び出すと楽
		if(!mMenu){
			SetMenu();
		}
		
		// -- 親メニューに処理を移動させる
		if(!mMenu){
			Debug.Log("nothing parent menu");
		}else{
			mMenu.OnButtonActionHandler(this);
		}
	}
	
	public override void Tapped(TapBehaviour iTapBehaviour){
		base.Tapped(iTapBehaviour);
		// -- 親メニューのAwake時に呼び出すと楽
		if(!mMenu){
			SetMenu();
		}
		
		// -- 親メニューに処理を移動させる
		if(!mMenu){
			Debug.Log("nothing parent menu");
		}else{
			mMenu.OnButtonActionHandler(this);
		}
	}
	
	public override void TapPress(TapBehaviour iTapBehaviour){
		base.TapPress(iTapBehaviour);
		// -- 親メニューのAwake時に呼び出すと楽
		if(!mMenu){
			SetMenu();
		}
		
		// -- 親メニューに処理を移動させる
		if(!mMenu){
			Debug.Log("nothing parent menu");
		}else{
			mMenu.OnButtonActionHandler(this);
		}
	}

	// -- 親メニューの探索を実行する
	public void SetMenu() {
		// The search starts at this transform, so a BRMenu on the same object wins over one on a
		// parent. If none is found anywhere, mMenu ends up null.
		for(Transform mParent = transform; mParent != null; mParent = mParent.parent){
			mMenu = mParent.GetComponent<BRMenu>();
			if(mMenu != null) break;
		}
	}

	// -- 親メニューを強制的に設定する
	public void SetMenu(BRMenu iMenu) {
		mMenu = iMenu;
	}
	
	protected override void Awake(){
		base.Awake();
		
		// -- 親メニューの探索を実行する
		mMenu = null;

		this.SetMenu();
	}
}
