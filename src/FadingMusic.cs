/*
 * Fades music by setting an Animator's unmute or mute trigger, runs the matching start hook at
 * once, then the finish hook after FadeDuration seconds, so subclasses can act around each fade.
 */
using UnityEngine;

public class FadingMusic : MonoBehaviour {

	public float FadeDuration = 0f;

	private Animator _anim;
	void Awake(){
		_anim = GetComponent<Animator>();
	}

    protected virtual void OnUnmuteStarted() { }
    protected virtual void OnUnmuteFinished() { }

    protected virtual void OnMuteStarted() { }
    protected virtual void OnMuteFinished() { }

    public void Unmute() {
        _anim.SetTrigger(_UNMUTE);
        OnUnmuteStarted();
        // Invoke looks the hook up by its name, so renaming it silently drops the finish call.
        Invoke("OnUnmuteFinished", FadeDuration);
    }

    public void Mute() {
        _anim.SetTrigger(_MUTE);
        OnMuteStarted();
        Invoke("OnMuteFinished", FadeDuration);
    }

    /// <summary>
    /// Trigger hashes are computed once and shared, so SetTrigger skips the string lookup on every
    /// call.
    /// </summary>
    private static int _UNMUTE = Animator.StringToHash("unmute");
    private static int _MUTE = Animator.StringToHash("mute");
}
