/*
 * Looks up the English texts of the menus and windows by key, falling back to the key itself when
 * it is unknown, and builds the help text with one rule to a line.
 */
using System.Collections.Generic;

/// <summary>
/// The texts of the game by key, in English.
/// </summary>
public class GameLocale
{
	/// <summary>
	/// Keys match exactly and case-sensitively, so callers must use the spellings given here, such
	/// as "attepts".
	/// </summary>
	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "newGame", "New Game" },
		{ "achievments", "Achievements" },
		{ "scores", "Scores" },
		{ "help", "Help" },
		{ "back", "Back" },
		{ "exit", "Exit" },
		{ "nologin", "Sign in with Google Play to see the achievements and scores." },
		{ "errorlogin", "Could not sign in with Google Play." },
		{ "tryAgain", "Check the connection and try again." },
		{ "successlogin", "Signed in with Google Play." },
		{ "replay", "Replay" },
		{ "gameOver", "Game Over" },
		{ "quit", "Quit" },
		{ "backMenu", "Back to menu" },
		{ "resume", "Resume" },
		{ "continue", "Continue" },
		{ "attepts", "Attempts" },
		{ "score", "Score" },
		{ "orbs", "Orbs" }
	};

	// An unknown key is shown as it is.
	public static string getText(string key)
	{
		string text;
		// A null key throws ArgumentNullException here instead of coming back as the text.
		return texts.TryGetValue(key, out text) ? text : key;
	}

	public static string getInstructions()
	{
		// Environment.NewLine is "\r\n" on Windows and "\n" elsewhere, so the line breaks follow
		// the platform.
		string nl = System.Environment.NewLine;
		return "The player runs by itself: reach the portal at the end of each level." + nl
			+ "Jump: W or UP, or the top of the pad." + nl
			+ "Slide: S or DOWN, or the middle and bottom of the pad." + nl
			+ "Dodge: A or LEFT and D or RIGHT, or the sides of the pad." + nl
			+ "Shoot: Q, or the first button." + nl
			+ "Shield: E, or the second button (it also stops the run)." + nl
			+ "Collect the orbs for a better score.";
	}
}
