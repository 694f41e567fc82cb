/*
 * Static factory for modal dialogs. On first use it loads the alert or select prefab from
 * Resources and finds the NGUI camera object to parent under, caching both. It then instantiates a
 * dialog and hands it the message, callbacks and format arguments.
 */
using UnityEngine;

public static class UI_Dialog
{
    /// <summary>
    /// The prefabs and parent are cached in static fields. A destroyed parent compares equal to
    /// null under Unity's == operator, so it is looked up again.
    /// </summary>
    private static GameObject _alertPrefab = null;
    private static GameObject _selectPrefab;
    private static GameObject _parent;

    public static void CreateAlert(string message, System.Action closeCallback = null, params object[] param)
    {
        if (_alertPrefab == null)
        {
            _alertPrefab = Resources.Load("Prefab/UI/Dialog/UI_DialogAlert") as GameObject;
        }

        if (_parent == null)
        {
            // Takes the first UICamera found; this throws if the scene has none.
            _parent = Object.FindObjectOfType<UICamera>().gameObject;
        }

        GameObject alert = NGUITools.AddChild(_parent, _alertPrefab);
        // Places the dialog at local z -1000 under the camera object.
        alert.transform.localPosition = Vector3.back * 1000;
        // message becomes the dialog id. When the dialog table has no row or localization for it,
        // the text is shown as written.
        alert.GetComponent<UI_DialogAlert>().Init(message, closeCallback, param);
    }
    
    public static void CreateSelect(string message, System.Action yesCallback, System.Action noCallback, params object[] param)
    {
        if (_selectPrefab == null)
        {
            _selectPrefab = Resources.Load("Prefab/UI/Dialog/UI_DialogSelect") as GameObject;
        }

        if (_parent == null)
        {
            _parent = Object.FindObjectOfType<UICamera>().gameObject;
        }

        GameObject alert = NGUITools.AddChild(_parent, _selectPrefab);
        alert.transform.localPosition = Vector3.back * 1000;
        alert.GetComponent<UI_DialogSelect>().Init(message, yesCallback, noCallback, param);
    }
}
