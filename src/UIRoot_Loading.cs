/*
 * Plays a loading transition in one of several styles. FadeIn records the style so that the
 * following FadeOut runs on the same panel. CenterMask and CircleMask have their own panels, and
 * every other style falls back to the default panel.
 */
using UnityEngine;
using System;

public class UIRoot_Loading : UIRoot_Base
{
    public UI_Loading   _uiLoading_Default;
    public UI_Loading   _uiLoading_Alpha;
    public UI_Loading   _uiLoading_CenterMask;
    public UI_Loading   _uiLoading_CircleMask;

    /// <summary>
    /// FadeOut has no style parameter, so it uses whatever the last FadeIn stored here.
    /// </summary>
    private LOADING_STYLE   _style;

    public void FadeIn(LOADING_STYLE style, Action callback)
    {
        _style = style;

        if (style == LOADING_STYLE.CenterMask)
        {
            _uiLoading_CenterMask.FadeIn(callback);
            return;
        }
        else if (style == LOADING_STYLE.CircleMask)
        {
            _uiLoading_CircleMask.FadeIn(callback);
            return;
        }

        // Every style other than the two masks reaches this line.
        _uiLoading_Default.FadeIn(callback);
    }

    public void FadeOut(Action callback)
    {
        if (_style == LOADING_STYLE.CenterMask)
        {
            _uiLoading_CenterMask.FadeOut(callback);
            return;
        }
        else if (_style == LOADING_STYLE.CircleMask)
        {
            _uiLoading_CircleMask.FadeOut(callback);
            return;
        }

        _uiLoading_Default.FadeOut(callback);

    }
}
