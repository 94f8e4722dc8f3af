using System.Collections.Generic;

/// <summary>
/// A dictionary of identifiable values keyed by their ID. Null values and the invalid ID are left
/// out; for a repeated ID the first value stays.
/// </summary>
public class IIdentifiableDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TValue : IIdentifiable<TKey>
{
	public IIdentifiableDictionary(TValue[] iList, TKey iInvalidID)
	{
		foreach (TValue lValue in iList) {
			if (lValue == null) {
				continue;
			}
			TKey lID = lValue.getID();
			if (!EqualityComparer<TKey>.Default.Equals(lID, iInvalidID) && !ContainsKey(lID)) {
				Add(lID, lValue);
			}
		}
	}

	public IIdentifiableDictionary(TValue iValue, TKey iInvalidID) : this(new TValue[] { iValue }, iInvalidID) {}

	/// <summary>
	/// The value for the key, or default when there is none.
	/// </summary>
	public TValue Get(TKey iKey)
	{
		TValue lValue;
		TryGetValue(iKey, out lValue);
		return lValue;
	}
}
