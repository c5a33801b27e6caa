/// <summary>
/// Outcome of trying to show an ad: shown or failed.
/// </summary>
public enum AdShowResult {
	Showed,
	Failed,
}
