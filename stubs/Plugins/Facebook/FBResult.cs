// Stand-in for the Facebook SDK's FBResult: the answer a Facebook call gives its callback.
public class FBResult
{
	public FBResult(string error)
	{
		Error = error;
	}

	/// <summary>The call's error (null when it succeeded).</summary>
	public string Error { get; private set; }
}
