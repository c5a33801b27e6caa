using System.Globalization;

public static class MathHelper {
	/// <summary>
	/// Thousands separated by commas: 1234567 gives 1,234,567.
	/// </summary>
	public static string GetStringWithComma(int number) {
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
