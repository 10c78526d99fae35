/*
 * Holds game-wide static state: run and pause flags, the current score and the loaded settings
 * object.
 */
using UnityEngine;

public class GlobalController
{
		public static bool IsGameRunning;
		public static bool IsGamePause;
    public static int GameCurrentScore = 0;
	public static GameEnvManager gameEnvManager;
    public static void AddCurrentScore(int score)
    {
        GameCurrentScore += score;
    }

    /// <summary>
    /// Reloads settings from disk before zeroing the score, so each run starts with a fresh
    /// settings object.
    /// </summary>
    public static void InitCurrentScore()
    {
		LoadGameEnvironment ();
        GameCurrentScore = 0;
	}

	public static void LoadGameEnvironment()
	{
		string DocumentFilePath = Application.persistentDataPath;
		gameEnvManager = GameEnvManager.LoadXml (DocumentFilePath + "/option.xml");
		if (gameEnvManager == null) 
		{
			gameEnvManager = new GameEnvManager();
			gameEnvManager.BestScore = 0;
			gameEnvManager.scoreshare = 0;
		}

		// Music and sound are switched on at every load, overriding the saved values.
		gameEnvManager.musicon_off = 1;
		gameEnvManager.soundson_off = 1;

	}

}
