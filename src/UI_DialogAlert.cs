using Custom;
using UnityEngine;

public class UI_DialogAlert : UI_DialogBase
{
    /// <summary>
    /// Dialog를 초기화한다. dialogType 에 맞는 dialogText를 dialogTable 에서 로드하고 메세지에 연결한다.  
    /// </summary>
    /// <param name="dialogId"></param>
    /// <param name="closeCallback"></param>
    public void Init(string dialogId, System.Action closeCallback = null, params object[] param)
    {
        _dialogId = dialogId;
        _closeCallback = closeCallback;
        
        _dialogData = TableManager._dialogTable.GetDataFromId(dialogId);

        if (_dialogData != null)
        {
            // The alert's only mapped button is _noButton; its label takes the table's yes text.
            _noButton.transform.parent.GetComponentInChildren<UILocalize>().key = _dialogData.yesButtonText;
        }

        SetText(param);
    }
}
