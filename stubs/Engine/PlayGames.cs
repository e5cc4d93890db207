// Stand-in for the Play Games sign-in service. The player's image URL comes from the
// PLAYGAMES_IMAGE_URL setting ("" when unset); reported scores are recorded with their board.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();
		public List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>> ();

		public string GetUserImageUrl ()
		{
			return Environment.GetEnvironmentVariable ("PLAYGAMES_IMAGE_URL") ?? "";
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			reportedScores.Add (new KeyValuePair<string, long> (board, score));
			callback (true);
		}
	}
}
