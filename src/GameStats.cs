using System;

/// <summary>
/// The player's flags, kept as the strings "True" and "False"; a new player hears sound and music, has
/// ads, and has every level but the first locked.
/// </summary>
[Serializable]
public class GameStats {
	public string IsSoundOn = "True";
	public string IsMusicOn = "True";
	public string AdsRemoved = "False";
	public string IsLevel2locked = "True";
	public string IsLevel3locked = "True";
	public string IsLevel4locked = "True";
	public string IsLevel5locked = "True";
	public string IsLevel6locked = "True";
	public string IsLevel7locked = "True";
}
