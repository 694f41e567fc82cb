/*
 * Lazily creates one shared T, an AndroidJavaClass subclass, with its parameterless constructor
 * the first time Instance is read.
 */
using System;
using UnityEngine;

public abstract class Singleton<T> where T : AndroidJavaClass, new()
{
    private static T _instance;

    protected Singleton() { }

    public static T Instance
    {
        get {
            if (_instance == null)
            {
                // Not locked, so two threads reading Instance at once could each create an object.
                _instance = Activator.CreateInstance<T>();
            }
            return _instance;
        }
    }

}
