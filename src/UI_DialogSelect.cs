/*
 * Yes/no dialog built on UI_DialogBase. Init takes yes and no callbacks and loads the dialog row.
 * When that row puts yes on the right, Init swaps the two buttons' texts, colors and callbacks.
 * Each button runs its callback, plays a click sound and destroys the dialog.
 */
using Custom;
using UnityEngine;

public class UI_DialogSelect : UI_DialogBase
{
    public UIButton _yesButton;
    protected System.Action _yesCallback;
    protected System.Action _noCallback;

    public UILabel _yesLabel;
    public UILabel _noLabel;
    /// <summary>
    /// Hex colors for Utils.HexToColor: the first goes to whichever label carries the yes text, the
    /// second to the no text.
    /// </summary>
    private const string _yesTextColor = "075566";
    private const string _noTextColor = "691803";

    /// <summary>
    /// Dialog를 초기화한다. dialogType 에 맞는 dialogText를 dialogTable 에서 로드하고 메세지에 연결한다.  
    /// </summary>
    /// <param name="dialogId"></param>
    /// <param name="yesCallback"></param>
    /// <param name="noCallback"></param>
    public void Init(string dialogId, System.Action yesCallback, System.Action noCallback, params object[] param)
    {
        _dialogId = dialogId;
        _yesCallback = yesCallback;
        _noCallback = noCallback;
        
        _dialogData = TableManager._dialogTable.GetDataFromId(dialogId);

        if (_dialogData != null)
        {
            // The comparison ignores case, so "Right" also swaps. Example: with yesPosition
            // "right", the _noButton object shows yesButtonText in the yes color, and clicking it
            // calls yesCallback.
            if ( _dialogData.yesPosition.Equals("right", System.StringComparison.OrdinalIgnoreCase))
            {
                _yesButton.transform.parent.GetComponentInChildren<UILocalize>().key = _dialogData.noButtonText;
                _noButton.transform.parent.GetComponentInChildren<UILocalize>().key = _dialogData.yesButtonText;
                _yesLabel.color = Utils.HexToColor(_noTextColor);
                _noLabel.color = Utils.HexToColor(_yesTextColor);

                _yesCallback = noCallback;
                _noCallback = yesCallback;
            }
            else
            {
                _yesButton.transform.parent.GetComponentInChildren<UILocalize>().key = _dialogData.yesButtonText;
                _noButton.transform.parent.GetComponentInChildren<UILocalize>().key = _dialogData.noButtonText;
                _yesLabel.color = Utils.HexToColor(_yesTextColor);
                _noLabel.color = Utils.HexToColor(_noTextColor);
                
                _yesCallback = yesCallback;
                _noCallback = noCallback;
            }
        }
        else
        {
            // Without a row, the callbacks keep their given order and the labels keep their
            // existing keys and colors.
            _yesCallback = yesCallback;
            _noCallback = noCallback;
        }


        SetText(param);
    }

    #region Click Event

    public void OnClick_Yes()
    {
        if (_yesCallback != null)
        {
            // The callback runs before the sound and Destroy; a callback that throws prevents
            // both.
            _yesCallback();
        }
        
        AudioController.Play("Btn_Common");
        Destroy(gameObject);
    }

    public void OnClick_No()
    {
        if (_noCallback != null)
        {
            _noCallback();
        }

        AudioController.Play("Btn_Common");
        Destroy(gameObject);
    }

    #endregion
}
