// Stand-in for the iTween plug-in: MoveTo with position or y, time, easeType (linear, easeOutQuad),
// islocal and oncomplete/oncompletetarget, in scaled time. A new MoveTo replaces the running one.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeOutQuad
    }

    private Hashtable _args;
    private bool _started;
    private Vector3 _from;
    private float _elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween running = target.GetComponent<iTween>();
        if (running != null)
        {
            DestroyImmediate(running);
        }
        target.AddComponent<iTween>()._args = args;
    }

    private bool IsLocal { get { return _args["islocal"] is bool local && local; } }

    private Vector3 Current
    {
        get { return IsLocal ? transform.localPosition : transform.position; }
        set
        {
            if (IsLocal)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    private void Update()
    {
        if (!_started)
        {
            _started = true;
            _from = Current;
        }
        float duration = _args["time"] is float time ? time : 1f;
        _elapsed += Time.deltaTime;
        float t = duration <= 0 ? 1f : Mathf.Min(_elapsed / duration, 1f);
        // Without an easetype, or with any value other than easeOutQuad, this stub moves linearly,
        // while iTween's own default ease is easeOutExpo.
        float eased = _args["easetype"] is EaseType ease && ease == EaseType.easeOutQuad ? -t * (t - 2f) : t;

        Vector3 to = _args["position"] is Vector3 position ? position : _from;
        if (_args["y"] is float y)
        {
            to = new Vector3(_from.x, y, _from.z);
        }
        Current = _from + (to - _from) * eased;

        if (t >= 1f)
        {
            Destroy(this);
            if (_args["oncomplete"] is string method)
            {
                (_args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
            }
        }
    }
}
