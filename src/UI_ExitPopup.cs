/*
 * Exit confirmation popup whose buttons either quit the application or destroy the popup.
 */
using UnityEngine;

public class UI_ExitPopup : MonoBehaviour
{
    #region Click Event
    public void OnClick_Exit()
    {
        Application.Quit();
    }
    
    public void OnClick_Close()
    {
        Destroy(gameObject);
    }
    #endregion
}
