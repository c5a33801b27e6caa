// A plain stand-in for the game's online account server: the accounts are kept in memory.
using System;
using System.Collections.Generic;

public class Leaderboard {
	private static readonly Leaderboard _instance = new Leaderboard();
	public static Leaderboard Instance { get { return _instance; } }

	private readonly Dictionary<string, string> passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

	/// <summary>The server reports a duplicate email in this form.</summary>
	private const string DuplicateError = "System.AggregateException' : an account with this email exists";

	public void RegisterUser(string email, string password, Action onDone, Action<string> onError) {
		if (passwords.ContainsKey(email)) { onError(DuplicateError); return; }
		passwords[email] = password;
		onDone();
	}

	public void LoginUser(string email, string password, Action onDone, Action<string> onError) {
		string stored;
		if (!passwords.TryGetValue(email, out stored) || stored != password) { onError("wrong email or password"); return; }
		onDone();
	}

	public void UpdateUserEmail(string oldEmail, string newEmail, Action onDone, Action<string> onError) {
		string password;
		if (!passwords.TryGetValue(oldEmail, out password)) { onError("no account with email " + oldEmail); return; }
		if (passwords.ContainsKey(newEmail)) { onError(DuplicateError); return; }
		passwords.Remove(oldEmail);
		passwords[newEmail] = password;
		onDone();
	}
}
