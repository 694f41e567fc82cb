/*
 * Gives each MonoBehaviour subclass T one shared instance through Instance. The getter first looks
 * for an existing T in the scene and creates a new GameObject only if none is found. Init runs
 * only on a newly created instance, after Awake, because Awake fires as the component is added.
 */
using System;
using UnityEngine;

/// <summary>
/// MonoSingleton Class

/// MonoBehaviour를 상속받는 Singleton Object
/// 별도의 제거 코드가 없다면 프로그램 실행 동안 삭제되지 않음 (DontDestroyOnload)
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            // Unity's == treats a destroyed object as null, so a destroyed instance is looked up
            // or created again.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    // The object name is the type name prefixed with "@".
                    string gameObjectName = string.Format("@{0}", typeof(T).ToString());
                    _instance = new GameObject(gameObjectName, typeof(T)).GetComponent<T>();
                    _instance.Init();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Subclasses that override Awake must call this base method to keep the object alive across
    /// scene loads.
    /// </summary>
    protected virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    protected virtual void Init()
    {

    }

    void OnApplicationQuit()
    {
        _instance = null;
        Destroy(gameObject);
    }
}
