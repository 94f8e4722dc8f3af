using System.Collections.Generic;

/// <summary>
/// A dictionary of identifiable values keyed by their ID. Null values and the invalid ID are left
/// out; for a repeated ID the first value stays.
/// </summary>
public class IIdentifiableDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TValue : IIdentifiable<TKey>
{
	private readonly TKey mInvalidID;

	public IIdentifiableDictionary(TValue[] iList, TKey iInvalidID)
	{
		mInvalidID = iInvalidID;
		if (iList == null) {
			return;
		}
		foreach (TValue lValue in iList) {
			addValue(lValue);
		}
	}

	public IIdentifiableDictionary(TValue iValue, TKey iInvalidID)
	{
		mInvalidID = iInvalidID;
		addValue(iValue);
	}

	/// <summary>
	/// The value for the key, or default when there is none.
	/// </summary>
	public TValue Get(TKey iKey)
	{
		TValue lValue;
		TryGetValue(iKey, out lValue);
		return lValue;
	}

	private void addValue(TValue iValue)
	{
		if (iValue == null) {
			return;
		}
		TKey lID = iValue.getID();
		if (EqualityComparer<TKey>.Default.Equals(lID, mInvalidID) || ContainsKey(lID)) {
			return;
		}
		Add(lID, iValue);
	}
}
