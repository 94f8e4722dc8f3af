/// <summary>
/// Lets an implementer report an ID of generic type T_TYPE through getID.
/// </summary>
public interface IIdentifiable <T_TYPE>
{
	T_TYPE getID();
}
