/// <summary>
/// The studio's namespace; several scripts import it, though every class here lives in the global
/// namespace.
/// </summary>
namespace BR {}
