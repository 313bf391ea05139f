using UnityEngine;

/// <summary>
/// Leaderboard and achievement entry points; every method is empty, so calls have no effect.
/// </summary>
public class HelperLeaderboard : MonoBehaviour
{
	void Start ()
	{
	}

	public void Login()
	{
	} 

	public void ShowLeaderboard()
	{
	}

	public void ReportScoreToLeaderboard(string leaderboardId, int score)
	{
	}

	public void ReportProgressToLeaderboard(string achievementID, double progress)
	{  
	}
		
	public void ShowAchievements()
	{ 
	}

}
