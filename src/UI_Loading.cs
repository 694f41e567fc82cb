/*
 * Drives one loading panel through its Animator. FadeIn and FadeOut play states named after the
 * game object, such as "<name>_FadeIn". They store callbacks that the OnFinished_ methods run,
 * presumably from animation events at the ends of the clips. FadeIn must come first because
 * FadeOut relies on the animator already being set.
 */
using UnityEngine;
using System;

public class UI_Loading : MonoBehaviour
{
    private Animator _animator;
    private Action _fadeInCallback;
    private Action _fadeOutCallback;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void FadeIn(Action callback)
    {
        gameObject.SetActive(true);
        _fadeInCallback = callback;
        // Fallback in case Awake has not yet assigned the animator.
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        _animator.enabled = true;
        _animator.Play(name + "_FadeIn");
    }

    public void OnFinished_FadeIn()
    {
        // The callback is kept after it runs, so a repeated event would call it again.
        if (_fadeInCallback != null)
        {
            _fadeInCallback();
        }
    }

    public void FadeOut(Action callback)
    {
        _fadeOutCallback = callback;
        // Rebind returns the animator to its default pose before the fade-out starts.
        _animator.Rebind();
        _animator.Play(name + "_FadeOut");
    }

    public void OnFinished_FadeOut()
    {
        if (_fadeOutCallback != null)
        {
            _fadeOutCallback();
        }
    }
}
