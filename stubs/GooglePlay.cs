// Stand-in for the games-services plugin (sign-in and leaderboards). There is no server here:
// sign-in succeeds, boards are kept in memory, and each call prints what the service would do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnectionResult
{
	public bool IsSuccess;
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	public static event Action ActionPlayerDisconnected;

	public void connect()
	{
		Console.WriteLine("[games services] player signed in");
		if (ActionConnectionResultReceived != null)
			ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
	}

	/// <summary>The player signs out in the service's own screens.</summary>
	public void disconnect()
	{
		Console.WriteLine("[games services] player signed out");
		if (ActionPlayerDisconnected != null)
			ActionPlayerDisconnected();
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	Dictionary<string, int> boards = new Dictionary<string, int>();

	/// <summary>Keeps the best score of each board.</summary>
	public void SubmitScoreById(string leaderboardId, int score)
	{
		int best;
		if (!boards.TryGetValue(leaderboardId, out best) || score > best)
			boards[leaderboardId] = score;
		Console.WriteLine("[games services] score " + score + " submitted to " + leaderboardId + " (best " + boards[leaderboardId] + ")");
	}

	public void ShowLeaderBoardsUI()
	{
		Console.WriteLine("[games services] leaderboards shown" + (boards.Count == 0 ? ": no scores yet" : ""));
		foreach (KeyValuePair<string, int> board in boards)
			Console.WriteLine("[games services]   " + board.Key + ": " + board.Value);
	}
}
