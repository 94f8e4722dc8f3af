// Stand-in for the Facebook SDK's FBResult: the answer a Facebook call gives its callback.
/// <summary>Result text and error (null or empty when the call succeeded).</summary>
public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }
}
