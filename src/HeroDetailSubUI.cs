/*
 * Base for a detail panel that slides between ShowPosition and HidePosition with HOTween and
 * tracks visibility in IsShow. Subclasses get SetShow and SetHide hooks that run right after each
 * tween starts, plus empty SetHero and Reset to override.
 */
using Holoville.HOTween;
using UnityEngine;

public class HeroDetailSubUI : MonoBehaviour
{
    protected bool _isShow = false;


    public Vector3 ShowPosition { get; set; }
    public Vector3 HidePosition { get; set; }

    public void Show()
    {
        _isShow = true;

        // Killing tweens on this transform first stops an unfinished hide from fighting the show
        // tween.
        HOTween.Kill(transform);

        gameObject.SetActive(true);

        HOTween.To(transform,
            0.3f,
            "localPosition",
            ShowPosition,
            false,
            EaseType.EaseOutQuint,
            0.1f);
        
        SetShow();
    }

    protected virtual void SetShow()
    { }

    public void Hide(bool disableWhenOver)
    {
        _isShow = false;
        HOTween.Kill(transform);
        TweenParms parms = new TweenParms();

        // The panel deactivates after the 0.1 second slide only when disableWhenOver is true;
        // otherwise it stays active at HidePosition.
        if (disableWhenOver)
            parms.OnComplete(OnTweenComplete);
        parms.Prop("localPosition", HidePosition);
        parms.Ease(EaseType.EaseOutQuint);
        HOTween.To(transform,
            0.1f,
            parms);

        SetHide();
    }


    protected virtual void SetHide()
    {}

    void OnTweenComplete()
    {
        gameObject.SetActive(false);
    }

    public virtual void SetHero(HeroInfo info)
    {}

    public virtual void Reset()
    { }

    public bool IsShow
    {
        get { return _isShow; }
    }
}
