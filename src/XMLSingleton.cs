/// <summary>
/// Base of the data holders filled in the inspector (Items, Views, Gimmicks): a scene singleton.
/// </summary>
public class XMLSingleton<T> : SingletonMonoBehaviour<T> where T : XMLSingleton<T>
{
}
