using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// The save data (used as SaveData). Values are set and read by section and key; save() has every
/// registered ISaveLoad write its part and then stores them all as one PlayerPrefs entry, so
/// reset() wipes the game's progress and nothing else kept in PlayerPrefs (the download flag, the
/// review flag). Kept across scene loads.
/// </summary>
public class SharedWisePreference : SingletonMonoBehaviour<SharedWisePreference>
{
	private const string PREFS_KEY = "SharedWisePreference";

	private Dictionary<string, ISaveLoad> mRegisters = new Dictionary<string, ISaveLoad>();
	private Dictionary<string, string> mValues = new Dictionary<string, string>();

	/// <summary>
	/// A later object under the same key replaces the earlier one.
	/// </summary>
	public void addRegister(string iKey, ISaveLoad iSaveLoad)
	{
		mRegisters[iKey] = iSaveLoad;
	}

	public void removeRegister(string iKey)
	{
		mRegisters.Remove(iKey);
	}

	/// <summary>
	/// Has the object registered under the key read its values.
	/// </summary>
	public void load(string iKey)
	{
		ISaveLoad lSaveLoad;
		if (mRegisters.TryGetValue(iKey, out lSaveLoad)) {
			lSaveLoad.load(this);
		}
	}

	/// <summary>
	/// Every registered object writes its values, then they are stored.
	/// </summary>
	public void save()
	{
		foreach (ISaveLoad lSaveLoad in mRegisters.Values) {
			lSaveLoad.save(this);
		}
		PlayerPrefs.SetString(PREFS_KEY, serialize());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Wipes the stored progress; every registered object then reads again from the empty data,
	/// so the next save does not write the old progress back.
	/// </summary>
	public void reset()
	{
		mValues.Clear();
		PlayerPrefs.DeleteKey(PREFS_KEY);
		PlayerPrefs.Save();
		foreach (ISaveLoad lSaveLoad in new List<ISaveLoad>(mRegisters.Values)) {
			lSaveLoad.load(this);
		}
	}

	/// <summary>
	/// Whether progress has been stored.
	/// </summary>
	public bool getSaveData()
	{
		return PlayerPrefs.HasKey(PREFS_KEY);
	}

	public void set(string iSection, string iKey, bool iValue)
	{
		setValue(iSection, iKey, iValue ? "1" : "0");
	}

	public void set(string iSection, string iKey, int iValue)
	{
		setValue(iSection, iKey, iValue.ToString(CultureInfo.InvariantCulture));
	}

	public void set(string iSection, string iKey, float iValue)
	{
		setValue(iSection, iKey, iValue.ToString("R", CultureInfo.InvariantCulture));
	}

	public void set(string iSection, string iKey, string iValue)
	{
		setValue(iSection, iKey, iValue);
	}

	public bool get(string iSection, string iKey, bool iDefault)
	{
		string lValue = getValue(iSection, iKey);
		return lValue == null ? iDefault : lValue == "1";
	}

	public int get(string iSection, string iKey, int iDefault)
	{
		int lValue;
		return int.TryParse(getValue(iSection, iKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out lValue) ? lValue : iDefault;
	}

	public float get(string iSection, string iKey, float iDefault)
	{
		float lValue;
		return float.TryParse(getValue(iSection, iKey), NumberStyles.Float, CultureInfo.InvariantCulture, out lValue) ? lValue : iDefault;
	}

	public string get(string iSection, string iKey, string iDefault)
	{
		return getValue(iSection, iKey) ?? iDefault;
	}

	/// <summary>
	/// Reads what was stored by an earlier run.
	/// </summary>
	protected override void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		deserialize(PlayerPrefs.GetString(PREFS_KEY, string.Empty));
	}

	private void setValue(string iSection, string iKey, string iValue)
	{
		mValues[iSection + "\t" + iKey] = iValue;
	}

	private string getValue(string iSection, string iKey)
	{
		string lValue;
		mValues.TryGetValue(iSection + "\t" + iKey, out lValue);
		return lValue;
	}

	/// <summary>
	/// One line per value: section TAB key TAB value, the value URL-escaped (sections and keys are
	/// the game's own names, without tabs or line breaks).
	/// </summary>
	private string serialize()
	{
		StringBuilder lText = new StringBuilder();
		foreach (KeyValuePair<string, string> lPair in mValues) {
			lText.Append(lPair.Key).Append('\t').Append(Uri.EscapeDataString(lPair.Value)).Append('\n');
		}
		return lText.ToString();
	}

	private void deserialize(string iText)
	{
		foreach (string lLine in iText.Split('\n')) {
			string[] lFields = lLine.Split('\t');
			if (lFields.Length == 3) {
				mValues[lFields[0] + "\t" + lFields[1]] = Uri.UnescapeDataString(lFields[2]);
			}
		}
	}
}
