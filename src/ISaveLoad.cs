/*
 * Lets an object write itself into and read itself from SharedWisePreference, aliased here as
 * SaveData.
 */
using SaveData = SharedWisePreference;

public interface ISaveLoad
{
	void load(SaveData iSaveData);
	void save(SaveData iSaveData);
}
