/*
 * Fires an Animator trigger to fade in or out, calls the subclass's start hook at once and its
 * finish hook FadeDuration seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class FadingCanvas : MonoBehaviour
{
    public float FadeDuration;

    protected abstract void OnAppearStarted();
    protected abstract void OnAppearFinished();
    protected abstract void OnDisappearStarted();
    protected abstract void OnDisappearFinished();

    private Animator _anim;

    private static int _APPEAR = Animator.StringToHash("appear");
    private static int _DISAPPEAR = Animator.StringToHash("disappear");

    private void Awake()
    {
        // Appear and Disappear use this cached Animator, so they need Awake to have run first.
        _anim = GetComponent<Animator>();
    }

    public void Appear()
    {
        _anim.SetTrigger(_APPEAR);
        OnAppearStarted();
        // Invoke looks the method up by this name string.
        Invoke("OnAppearFinished", FadeDuration);
    }

    public void Disappear()
    {
        _anim.SetTrigger(_DISAPPEAR);
        OnDisappearStarted();
        Invoke("OnDisappearFinished", FadeDuration);
    }
}
