// Stand-in for the third-party save-game serializer's LevelSerializer (not available here): a small
// working replacement. A save records the loaded scene under the player name, with the name given
// as its caption, and is kept in PlayerPrefs (one key a player) so it survives a restart; loading
// an entry loads its scene again.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LevelSerializer
{
	const string KeyPrefix = "LevelSerializer.SavedGames.";

	public static string PlayerName { get; set; } = string.Empty;

	public static readonly SavedGameLists SavedGames = new SavedGameLists();

	// Records the loaded scene under PlayerName, newest first.
	public static void SaveGame(string name)
	{
		List<SaveEntry> entries = SavedGames[PlayerName];
		entries.Insert(0, new SaveEntry(name, Application.loadedLevelName));
		string[] lines = new string[entries.Count];
		for (int i = 0; i < entries.Count; i++)
		{
			lines[i] = Uri.EscapeDataString(entries[i].Caption) + " " + Uri.EscapeDataString(entries[i].Level);
		}
		PlayerPrefs.SetString(KeyPrefix + PlayerName, string.Join("\n", lines));
	}

	// The saves of each player, read from PlayerPrefs; an unknown player has none.
	public class SavedGameLists
	{
		public List<SaveEntry> this[string player]
		{
			get
			{
				List<SaveEntry> entries = new List<SaveEntry>();
				string stored = PlayerPrefs.GetString(KeyPrefix + player, string.Empty);
				if (stored.Length == 0) return entries;
				foreach (string line in stored.Split('\n'))
				{
					string[] parts = line.Split(' ');
					entries.Add(new SaveEntry(Uri.UnescapeDataString(parts[0]), Uri.UnescapeDataString(parts[1])));
				}
				return entries;
			}
		}
	}

	public class SaveEntry
	{
		public string Caption;
		internal readonly string Level;

		public SaveEntry(string caption, string level)
		{
			Caption = caption;
			Level = level;
		}

		public void Load()
		{
			Application.LoadLevel(Level);
		}
	}
}
