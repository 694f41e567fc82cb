/*
 * Shared base for dialogs. It holds the message label, the no/close button, the dialog table row
 * and id, and a close callback. SetText fills the label from the localized description, formatting
 * it with any arguments, or falls back to the raw id. OnClose runs the callback and then destroys
 * the dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Custom;

public class UI_DialogBase : MonoBehaviour
{
    #region UILabel Mapping Variable

    public UILabel _messageLabel;
    public UIButton _noButton;

    public DialogData _dialogData;
    /// <summary>
    /// Shown verbatim when no dialog row or localization entry exists, so plain messages passed as
    /// ids display as written.
    /// </summary>
    public string _dialogId = string.Empty;
    protected System.Action _closeCallback;
    #endregion
    
    public void SetText(params object[] args)
    {
        // A missing row, or a description without a localization entry, shows the id unformatted,
        // and any args are ignored.
        if (_dialogData == null || Localization.Exists(_dialogData.description) == false)
        {
            _messageLabel.text = _dialogId;
            return;
        }

        if (args != null && args.Length > 0)
        {
            // Args fill {0}, {1}, ... in the localized string; a placeholder index at or beyond
            // args.Length makes string.Format throw.
            _messageLabel.text = string.Format(Localization.Get(_dialogData.description), args);
        }
        else
        {
            _messageLabel.text = Localization.Get(_dialogData.description);
        }
        
        // The fallback branch returns before this point, so only localized text gets the delayed
        // refresh.
        StartCoroutine(RefreshText());
    }
    
    IEnumerator RefreshText()
    {
        // Re-runs NGUI's text processing one frame after the text was set.
        yield return null;        
        _messageLabel.ProcessText();
    }

    #region Click Event

    public virtual void OnClose()
    {
        if (_closeCallback != null)
        {
            // The callback runs before Destroy, while the dialog object still exists.
            _closeCallback();
        }
        
        Destroy(gameObject);
    }
    #endregion
}
