/*
 * Intro logo sequence run by animation events. Start enables the animator and calls
 * AndroidModel.InitAndroidCustomAPI. The end of the fade-in starts the fade-out, and the end of
 * the fade-out moves to the lobby through UIRoot_Intro. Each fade also plays its own sound.
 */
using UnityEngine;

public class UI_Logo : MonoBehaviour
{
    public Animator _animator;

    private UIRoot_Intro _uiRoot;

    private void Start()
    {
        _uiRoot = GetComponentInParent<UIRoot_Intro>();
        _animator.enabled = true;
        AndroidModel.InitAndroidCustomAPI();
    }

    public void OnFinished_FadeIn()
    {
        _animator.Play("UI_Logo_FadeOut");
    }

    public void OnFinished_FadeOut()
    {
        _uiRoot.GotoLobbyScene();
    }

    public void OnSound_FadeIn()
    {
        AudioController.Play("IntroLogo_in");
    }

    public void OnSound_FadeOut()
    {
        AudioController.Play("IntroLogo_out");
    }

}
