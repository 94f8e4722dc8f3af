/*
 * Holds the View list, looks views up by numeric or string ID, and saves each view's previous-view
 * ID. Initialize indexes List by ID, registers itself with the save data under VIEWS and requests
 * a load of that key; OnDestroy unregisters it again.
 */
using System.Collections.Generic;
using SaveData = SharedWisePreference;

public class Views : XMLSingleton<Views>, ISaveLoad
{
	private const string SAVE_KEY = "VIEWS";
	private const string PREFIX_FORMAT = "{0:000}";

	private const string KEY_PREV_VIEW_ID = "PrevViewID";
	private const string RESOURCE_PATH_FORMAT = "Views/View_";

	public View[] List = null;
	
	[System.Serializable]
	private class ViewDictionary : IIdentifiableDictionary<int, View>
	{
		public ViewDictionary(View[] iList, int iInvalid)
			: base(iList, iInvalid){}
	} 
	
	private ViewDictionary mViewDictionary;
	
	void ISaveLoad.save(SaveData iSaveData)
	{
		foreach (View lView in GetViews())
		{
			// For example, view 7 writes PrevViewID into the section VIEWS_007.
			string lPrefix = string.Format(PREFIX_FORMAT, lView.getID());
			string lSection = string.Format("{0}_{1}", SAVE_KEY, lPrefix);
			iSaveData.set(lSection, KEY_PREV_VIEW_ID, lView.getPrevViewID());
		}
	}
	
	void ISaveLoad.load(SaveData iSaveData)
	{
		foreach (View lView in GetViews())
		{
			string lPrefix = string.Format(PREFIX_FORMAT, lView.getID());
			string lSection = string.Format("{0}_{1}", SAVE_KEY, lPrefix);
			// Views missing from the save data get 0.
			lView.setPrevViewID(iSaveData.get(lSection, KEY_PREV_VIEW_ID, 0));
		}
	}
	
	public View[] GetViews()
	{
		return List;
	}
	
	public View GetView(int iID)
	{
		return mViewDictionary.ContainsKey(iID) ? mViewDictionary[iID] : null;
	}
	
	public View GetView(string iStringID)
	{
		// Linear scan that returns the first match; iStringID must not be null, since Equals is
		// called on it.
		foreach(View v in List)
		{
			if(iStringID.Equals(v.StringID)) return v;
		}
		return null;
	}
	
	protected override void Initialize ()
	{
		mViewDictionary = new ViewDictionary(List, 0);
		SaveData.GetInstance().addRegister(SAVE_KEY, this);
		SaveData.GetInstance().load(SAVE_KEY);
	}
	private void OnDestroy()
	{
		SaveData lSaveData = SaveData.GetInstance();
		// The save data singleton may already be gone during teardown.
		if(!lSaveData) return;
		lSaveData.removeRegister(SAVE_KEY);
	}

}
