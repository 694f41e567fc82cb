/*
 * Runs the round state machine and the score and gold for one play. StartGame resets the trap,
 * player, camera and UI managers, then enters Playing after half a second. GameOver plays the
 * game-over text and the camera overlay animation, and the camera then calls ShowGameResult.
 * Restart resets and tweens the overlay away, and the camera then calls RestartGame. Score and
 * gold changes are written to GameGlobal's saved user info as they happen, and the game speeds up
 * as the score grows.
 */
using UnityEngine;
using System.Collections;

public class InGameManager : MonoSingleton<InGameManager>
{
	#region Public Variables

	public INGAME_STATE _inGameState;

	public CameraManager _cameraManager;
	public TrapManager _trapManager;
	public PlayerController _playerController;

	public UIRoot_InGame _uiRoot;

	#endregion

	#region Private Variables

	/// <summary>
	/// When _isOnceUpdate is set, Update runs its body once after each SetInGameState and then
	/// skips until the next state change clears _isOnceUpdated.
	/// </summary>
	private bool _isOnceUpdated;
	private bool _isOnceUpdate;
	private float _startTime;
	private int _playScore;
	private int _playGold;

	private int _playCount;
	private bool _isReseted;
	private bool _isContinue;

	/// <summary>
	/// The count is static, so it carries across scenes and game sessions within one run of the
	/// app.
	/// </summary>
	public static int sShowCount;

	#endregion

	public void Initialize ()
	{
		this._inGameState = INGAME_STATE.Ready;
	}

	public void Start ()
	{
		Reset();
	}

	void Update ()
	{
		if(_isOnceUpdate && _isOnceUpdated)
		{
			return;
		}

		this._isOnceUpdated = true;

		if(this._inGameState == INGAME_STATE.Playing)
		{
		}
		else if(this._inGameState == INGAME_STATE.GameOver)
		{
		}
	}

	#region Game State Functions

	public void StartGame ()
	{
		this._playCount++;
		// Each new run starts at normal speed, undoing any speed-up from AddPlayScore.
		Time.timeScale = 1f;

		// Reset runs before _isContinue is cleared, so a continued run keeps its score and gold
		// through this reset.
		Reset();

		this._isContinue = false;

		StartCoroutine(DelayedStart());
	}

	public IEnumerator DelayedStart ()
	{
		// Time.time is taken after the delay, so _startTime marks the moment play actually begins.
		yield return new WaitForSeconds(0.5f);
		this._startTime = Time.time;
		SetInGameState(INGAME_STATE.Playing, true);
	}

	public void GameOver ()
	{
		// This guard makes repeated game-over triggers within one round harmless.
		if(this._inGameState == INGAME_STATE.GameOver)
		{
			return;
		}

		Time.timeScale = 1f;
		Custom.Debug.Log("GameOver", Color.magenta);
		SetInGameState(INGAME_STATE.GameOver, true);

		this._cameraManager._gameOverText.SetActive(true);
		StartCoroutine(DelayedGameOver());

		AudioController.Play("GameOver");
	}

	private IEnumerator DelayedGameOver ()
	{
		// The game-over text stays up for one second before the overlay slides in.
		yield return new WaitForSeconds(1f);
		this._cameraManager._gameOverText.SetActive(false);
		StartCoroutine(this._cameraManager.GameOver());

		AudioController.Play("Result");
	}

	public void ShowGameResult ()
	{
		this._uiRoot.ShowGameResult();

		// The count cycles 0, 1, 2. The first two results call AdShowFailed, and the third calls
		// AdShowVideoAd and resets the count, so one result in three reaches the video ad.
		if(sShowCount < 2)
		{
			AndroidModel.AdShowFailed();
			sShowCount++;
		}
		else
		{
			AndroidModel.AdShowVideoAd();
			sShowCount = 0;
		}
	}

	public void Restart (bool isContinue)
	{
		// True keeps score and gold, because ResetData returns early while this flag is set.
		this._isContinue = isContinue;

		Reset();
		StartCoroutine(this._cameraManager.Restart());
	}

	public void RestartGame ()
	{
		this._uiRoot.Restart();
	}

	public void OnGameOver ()
	{
		SetInGameState(INGAME_STATE.Ready, true);
		StartGame();
	}

	#endregion

	#region Reset Functions

	public void Reset ()
	{
		if(this._isReseted)
		{
			return;
		}

		// Data is reset first, then the trap, player, camera and UI, in that order.
		ResetData();

		this._trapManager.Reset();
		this._playerController.Reset();
		this._cameraManager.Reset();

		this._uiRoot.Reset();
	}

	public void ResetData ()
	{
		if(this._isContinue)
		{
			return;
		}

		this._playScore = 0;
		this._playGold = 0;
	}

	#endregion

	public void SetInGameState (INGAME_STATE state, bool isOnceUpdate = false)
	{
		Custom.Debug.Log("SetInGameState : " + state, Color.yellow);
		// Clearing _isOnceUpdated re-arms Update's single pass for the new state.
		this._isOnceUpdate = isOnceUpdate;
		this._inGameState = state;
		this._isOnceUpdated = false;
	}

	#region Gold

	public int GetPlayGold ()
	{
		return this._playGold;
	}

	public void AddPlayGold (int addValue = 1)
	{
		this._playGold += addValue;

		// Gold goes to the saved total straight away, so it is kept even if the round is
		// abandoned.
		MonoSingleton<GameGlobal>.Instance._userInfo.gold += addValue;
		MonoSingleton<GameGlobal>.Instance.SaveUserInfo();

		this._uiRoot.RefreshGold();
	}

	#endregion

	#region Score

	public int GetPlayScore ()
	{
		return this._playScore;
	}

	public void AddPlayScore ()
	{
		this._playScore++;

		// A new best score is saved and reported on every point above the previous best, not only
		// at game over.
		if(this._playScore > MonoSingleton<GameGlobal>.Instance._userInfo.bestScore)
		{
			MonoSingleton<GameGlobal>.Instance._userInfo.bestScore = this._playScore;
			MonoSingleton<GameGlobal>.Instance.SaveUserInfo();

			MonoSingleton<TriggerManager>.Instance.OnScore_Best(this._playScore);
		}

		if(this._playScore > 0 && this._playScore % 5 == 0)
		{
			// Every fifth point adds 0.02 to the time scale, up to 1.4. From 1.0, score 5 gives
			// 1.02 and score 100 reaches the cap.
			Time.timeScale = Mathf.Min(Time.timeScale + 0.02f, 1.4f);
		}

		this._uiRoot.RefreshScore();
	}

	#endregion
}
