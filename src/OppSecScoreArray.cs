using System;

/// <summary>
/// One rival's score after each second of the match, 60 entries.
/// </summary>
[Serializable]
public class OppSecScoreArray {
	public int[] oppSecsScore;
}
