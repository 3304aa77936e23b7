using UnityEngine;

/// <summary>
/// Runs the loaded level's clock: time counts up from the load, a time penalty adds to it, and
/// the game ends when the time limit runs out.
/// </summary>
public class LevelManager : MonoBehaviour
{
	public event System.Action LevelLoaded;
	public event System.Action GameFinished;
	/// <summary>Carries how long the game-over message stays up, in seconds.</summary>
	public event System.Action<float> GameTimeout;
	public event System.Action<float> TimePenaltyApplied;
	
	public float gameOverDuration = 3.0f;
	
	private static LevelManager instance;
	
	public static LevelManager Instance {
		get {
			if( instance == null )
				instance = FindObjectOfType( typeof( LevelManager ) ) as LevelManager;
			return instance;
		}
	}
	
	public LevelSettings Settings { get; private set; }
	public bool IsGameStarted { get; private set; }
	public float ElapsedTime { get; private set; }
	public float TimeLimit { get { return Settings.timeLimit; } }
	public float TimeLeft { get { return TimeLimit - ElapsedTime; } }
	public bool IsInfiniteTime { get { return TimeLimit <= 0; } }
	
	public void LoadLevel(LevelSettings settings)
	{
		Settings = settings;
		ElapsedTime = 0;
		IsGameStarted = true;
		OnLevelLoaded();
	}
	
	public void ApplyTimePenalty(float penalty)
	{
		ElapsedTime += penalty;
		OnTimePenaltyApplied(penalty);
	}
	
	void Update()
	{
		if (!IsGameStarted) return;
		ElapsedTime += Time.deltaTime;
		if (!IsInfiniteTime && TimeLeft <= 0)
		{
			IsGameStarted = false;
			// Finished first, so whatever clears the screen at the end runs before the timeout's
			// message shows.
			OnGameFinished();
			OnGameTimeout(gameOverDuration);
		}
	}
	
	private void OnLevelLoaded()
	{
		if (LevelLoaded != null)
			LevelLoaded();
	}
	
	private void OnGameFinished()
	{
		if (GameFinished != null)
			GameFinished();
	}
	
	private void OnGameTimeout(float duration)
	{
		if (GameTimeout != null)
			GameTimeout(duration);
	}
	
	private void OnTimePenaltyApplied(float penalty)
	{
		if (TimePenaltyApplied != null)
			TimePenaltyApplied(penalty);
	}
}
