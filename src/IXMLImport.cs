/// <summary>
/// Declares Import and Export operations that each return a bool.
/// </summary>
public interface IXMLImport
{
	bool Import();
	bool Export();
}
