/*
 * Drives the in-game camera and the game-over overlay. Start colours the background and the lower
 * overlay panel from ColorManager, registers itself with InGameManager and parks both overlay
 * panels out of view. While the game state is Playing, the camera follows the target. GameOver and
 * Restart are coroutines that tween the panels in and out with iTween, and the completion
 * callbacks hand control back to InGameManager: OnFinished_GameOver shows the result and
 * OnFinished_Restart restarts the game.
 */
using System.Collections;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
	public Camera _mainCamera;

	public Transform _followTarget;

	public GameObject _gameOverText;

	public GameObject _uiPlayScore;
	public GameObject _uiGameOver_Top;
	public GameObject _uiGameOver_Bottom;
	public SpriteRenderer _uiGameOver_Bottom_Top;
	public SpriteRenderer _uiGameOver_Bottom_Main;

	void Start ()
	{
		this._mainCamera.backgroundColor = MonoSingleton<ColorManager>.Instance.CurrentColor;
		this._uiGameOver_Bottom_Top.color = MonoSingleton<ColorManager>.Instance.CurrentColor;
		this._uiGameOver_Bottom_Main.color = MonoSingleton<ColorManager>.Instance.CurrentColor;

		// InGameManager reaches this component through this field, so the Start of this component
		// must have run before any game-over flow begins.
		MonoSingleton<InGameManager>.Instance._cameraManager = this;
		this._gameOverText.SetActive(false);

		this._uiPlayScore.transform.localPosition = Vector3.zero;
		// Seven units down keeps both overlay panels below the view until GameOver slides them in.
		this._uiGameOver_Top.transform.position = Vector3.down * 7;
		this._uiGameOver_Bottom.transform.position = Vector3.down * 7;

		// The camera sits one unit above the target. Reset repeats this placement, and Update
		// repeats it every frame while the state is Playing.
		this._mainCamera.transform.position = this._followTarget.position + Vector3.up * 1;
	}
	
	void Update ()
	{
		// Outside Playing the camera stays still, so it does not track the player through the
		// game-over animation.
		if(MonoSingleton<InGameManager>.Instance._inGameState != INGAME_STATE.Playing)
		{
			return;
		}

		this._mainCamera.transform.position = this._followTarget.position + Vector3.up * 1;
	}

	public void Reset ()
	{
		this._mainCamera.transform.position = this._followTarget.position + Vector3.up * 1;
		this._gameOverText.SetActive(false);
	}

	public IEnumerator GameOver ()
	{
		Vector3 waterTargetPosition = Vector3.up * 3.5f;
		// The top panel's tween takes 0.3 s. Its oncomplete fires OnFinished_GameOver on this
		// object, so the result screen opens only after this motion ends.
		iTween.MoveTo(this._uiGameOver_Top, iTween.Hash("position", waterTargetPosition, "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "islocal", true,
			"oncomplete", "OnFinished_GameOver", "oncompletetarget", this.gameObject));
		// The 0.15 s pause staggers the bottom panel so it starts halfway through the top panel's
		// tween.
		yield return new WaitForSeconds(0.15f);

		Vector3 targetPosition = Vector3.up * 0.58f;
		iTween.MoveTo(this._uiGameOver_Bottom, iTween.Hash("position", targetPosition, "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "islocal", true));

		iTween.MoveTo(this._uiPlayScore, iTween.Hash("y", -3f, "easeType", iTween.EaseType.linear, "time", 0.2f, "islocal", true));
	}

	public void OnFinished_GameOver ()
	{
		Debug.Log("OnFinished_GameOver");
		MonoSingleton<InGameManager>.Instance.ShowGameResult();
	}

	public IEnumerator Restart ()
	{
		Vector3 targetPosition = Vector3.down * 7f;
		// Here the order is reversed: the bottom panel leaves first and carries the completion
		// callback. OnFinished_Restart therefore fires after 0.3 s, while the top panel's 0.6 s
		// tween is still running.
		iTween.MoveTo(this._uiGameOver_Bottom, iTween.Hash("position", targetPosition, "easeType", iTween.EaseType.linear, "time", 0.3f, "islocal", true,
			"oncomplete", "OnFinished_Restart", "oncompletetarget", this.gameObject));
		yield return new WaitForSeconds(0.2f);

		Vector3 waterTargetPosition = Vector3.down * 7;
		iTween.MoveTo(this._uiGameOver_Top, iTween.Hash("position", waterTargetPosition, "easeType", iTween.EaseType.easeOutQuad, "time", 0.6f, "islocal", true));

		// The score display returns to local zero, the position Start gave it.
		iTween.MoveTo(this._uiPlayScore, iTween.Hash("position", Vector3.zero, "easeType", iTween.EaseType.easeOutQuad, "time", 0.2f, "islocal", true));
	}

	public void OnFinished_Restart ()
	{
		Debug.Log("OnFinished_Restart");
		MonoSingleton<InGameManager>.Instance.RestartGame();
	}
}
