/// <summary>
/// Creates a single shared T lazily on the first read of instance.
/// </summary>
public class BRSingleton<T> where T:class, new() {
	public static T instance {
		get {
			if (obj == null) {
				obj = new T();
			}
			return obj;
		}
	}

	private static T obj;
	private BRSingleton(){}
}
