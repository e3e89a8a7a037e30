/*
 * Score entry points by character id: both loads return 0 and the save has an empty body.
 */
using UnityEngine;
using UnityEngine.UI;

public static class ScoreManager
{
	public const int MaxScoreValue = 999999;
	public static int LoadScore(int characterId)
	{
		return 0;
	}

	public static void SaveScore(int characterId, int val)
	{
	}

	public static int LoadTotalScore()
	{
		return 0;
	}
}
