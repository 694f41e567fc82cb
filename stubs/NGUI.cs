// Stand-in for the NGUI plug-in: labels, sprites, grids, buttons, localization and NGUITools.
// Plain: nothing is drawn; the host's `show` prints what the widgets hold.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour { }

public class UIScrollView : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;

    public void ProcessText() { }
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;
}

public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
}

/// <summary>
/// Lays its active children out in a row.
/// </summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        int index = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.localPosition = new Vector3(cellWidth * index++, 0, 0);
            }
        }
    }
}

/// <summary>
/// A click (the OnClick message) calls the method set on the target behaviour.
/// </summary>
public class UIButton : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;

    private void OnClick()
    {
        if (target == null || string.IsNullOrEmpty(method))
        {
            return;
        }
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Invoke(target, null);
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;

    /// <summary>
    /// Sets the text of the label on the same object.
    /// </summary>
    public string value
    {
        set
        {
            UILabel label = GetComponent<UILabel>();
            if (label != null)
            {
                label.text = value;
            }
        }
    }

    private void Start()
    {
        SendMessage("OnLocalize");
    }

    private void OnLocalize()
    {
        if (!string.IsNullOrEmpty(key))
        {
            value = Localization.Get(key);
        }
    }
}

/// <summary>
/// Reads the "Localization" text asset (a header line, then "KEY,text" lines) when there is one;
/// without it every key stands for itself.
/// </summary>
public static class Localization
{
    private static Dictionary<string, string> _dictionary;

    private static Dictionary<string, string> Dictionary
    {
        get
        {
            if (_dictionary == null)
            {
                var asset = Resources.Load("Localization") as TextAsset;
                _dictionary = asset == null ? new Dictionary<string, string>() : asset.text.Split('\n').Skip(1)
                    .Select(l => l.TrimEnd('\r').Split(new[] { ',' }, 2)).Where(p => p.Length == 2)
                    .GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.First()[1]);
            }
            return _dictionary;
        }
    }

    public static bool Exists(string key)
    {
        return key != null && Dictionary.ContainsKey(key);
    }

    public static string Get(string key, bool warnIfMissing = true)
    {
        string value;
        return key != null && Dictionary.TryGetValue(key, out value) ? value : key;
    }
}

public static class NGUITools
{
    /// <summary>
    /// Instantiates the prefab under the parent at its origin.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject child = Object.Instantiate(prefab, parent.transform);
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
        return child;
    }

    /// <summary>
    /// Takes the children out at once and destroys them at the end of the frame.
    /// </summary>
    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }
}
