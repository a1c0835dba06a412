/*
 * Looks keys up in a fixed English table and writes the text into UI labels, upper-cased with the
 * invariant culture when asked.
 */
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The game's texts in English; a key with no text reads as itself.
/// </summary>
public static class Language {

    /// <summary>
    /// TWITTER_MESSAGE has {0} and {1} placeholders that a format call must fill.
    /// </summary>
    private static readonly Dictionary<string, string> texts = new Dictionary<string, string> {
        { "TWITTER_MESSAGE", "I scored {0} points! Can you beat me? {1}" },
        { "GET_CHARACTER_TEXT", "Get a new character!" },
        { "GET_CHARACTER_TICKET_TEXT", "Use your free ticket to get a new character!" },
        { "EXIT_TITLE", "Exit" },
        { "EXIT_TEXT", "Do you want to leave the game?" },
        { "TICKET_DIALOG_TITLE", "Free ticket" },
        { "TICKET_DIALOG_TEXT", "Use your free ticket before you go!" },
    };

    public static string Get(string key) {
        string text;
        // A null key throws ArgumentNullException from TryGetValue.
        return texts.TryGetValue(key, out text) ? text : key;
    }

    public static void LocalizeUIText(Text label, string key, bool upperCase) {
        string text = Get(key);
        label.text = upperCase ? text.ToUpperInvariant() : text;
    }
}
