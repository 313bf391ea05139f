/*
 * Passes sign-in, score reports and achievement progress to Unity's Social API and opens its
 * native leaderboard and achievement screens. Results are only logged.
 */
using UnityEngine;

/// <summary>
/// Leaderboard and achievement entry points through Unity's Social API; Start signs the player in.
/// </summary>
public class HelperLeaderboard : MonoBehaviour
{
	void Start ()
	{
		Login();
	}

	public void Login()
	{
		Social.localUser.Authenticate((bool success) => Debug.Log("Leaderboard login " + (success ? "succeeded" : "failed")));
	} 

	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	/// <summary>
	/// The id comes first here but second in Social.ReportScore, so the arguments swap order on the
	/// way through.
	/// </summary>
	public void ReportScoreToLeaderboard(string leaderboardId, int score)
	{
		Social.ReportScore(score, leaderboardId, (bool success) => Debug.Log("Report score " + score + " to " + leaderboardId + (success ? " succeeded" : " failed")));
	}

	public void ReportProgressToLeaderboard(string achievementID, double progress)
	{  
		// Progress is given as a percentage, where 100.0 completes the achievement.
		Social.ReportProgress(achievementID, progress, (bool success) => Debug.Log("Report progress " + progress + " to " + achievementID + (success ? " succeeded" : " failed")));
	}
		
	public void ShowAchievements()
	{ 
		Social.ShowAchievementsUI();
	}

}
