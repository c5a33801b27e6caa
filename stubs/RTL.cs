// A stand-in for the Persian text package for Unity (not served by any registry here): it wraps
// text into lines and puts each line in right-to-left order for Unity's left-to-right Text.
using System.Collections.Generic;
using System.Text;

namespace RTLService {
	public static class RTL {
		public enum NumberFormat { English, Persian }

		/// <summary>
		/// Wraps the text at spaces into lines of at most lineLength characters, reverses each
		/// line's characters (a number, with a ',' or '.' between its digits, keeps its order) and
		/// writes the digits in the format.
		/// </summary>
		public static string GetText(string text, NumberFormat numberFormat, bool option, int lineLength) {
			var lines = new List<string>();
			var line = new StringBuilder();
			foreach (string word in text.Split(' ')) {
				if (line.Length > 0 && line.Length + 1 + word.Length > lineLength) {
					lines.Add(line.ToString());
					line.Clear();
				}
				if (line.Length > 0) line.Append(' ');
				line.Append(word);
			}
			lines.Add(line.ToString());
			for (int i = 0; i < lines.Count; i++) lines[i] = Reverse(lines[i], numberFormat);
			return string.Join("\n", lines);
		}

		private static string Reverse(string line, NumberFormat numberFormat) {
			var result = new StringBuilder();
			for (int i = line.Length - 1; i >= 0; i--) {
				int start = i;
				while (start > 0 && char.IsDigit(line[i]) && (char.IsDigit(line[start - 1])
					|| start > 1 && (line[start - 1] == ',' || line[start - 1] == '.') && char.IsDigit(line[start - 2]))) start--;
				for (int j = start; j <= i; j++) result.Append(Digit(line[j], numberFormat));
				i = start;
			}
			return result.ToString();
		}

		private static char Digit(char c, NumberFormat numberFormat) {
			if (!char.IsDigit(c)) return c;
			int value = (int)char.GetNumericValue(c);
			return numberFormat == NumberFormat.Persian ? (char)('\u06F0' + value) : (char)('0' + value);
		}
	}
}
