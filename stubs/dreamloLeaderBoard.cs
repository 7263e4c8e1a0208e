// Stand-in for the dreamlo leaderboard server: no server is reached. Entries are kept in memory for
// the run, one per name with its best score.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The leaderboard: scores by player name, listed high to low.
/// </summary>
public class dreamloLeaderBoard : MonoBehaviour
{
	/// <summary>
	/// One entry.
	/// </summary>
	public struct Score
	{
		public string playerName;

		public int score;
	}

	private static readonly Dictionary<string, int> best = new Dictionary<string, int>();

	public void AddScore(string playerName, int totalScore)
	{
		if (!best.TryGetValue(playerName, out int score) || totalScore > score)
		{
			best[playerName] = totalScore;
		}
	}

	public List<Score> ToListHighToLow()
	{
		return best.OrderByDescending(e => e.Value).Select(e => new Score { playerName = e.Key, score = e.Value }).ToList();
	}
}
