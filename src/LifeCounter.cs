/*
 * One life icon: it starts in the green state on the base layer and plays gain or loss animations
 * through Animator triggers, whose names are hashed once.
 */
using UnityEngine;

public class LifeCounter : MonoBehaviour {

	private Animator _anim;
	
	private static int _LOSELIFE = Animator.StringToHash("loseLife");
	private static int _GAINLIFE = Animator.StringToHash("gainLife");
	
	private static int _STARTSTATE = Animator.StringToHash("LifeGreen");
	private static int _BASELAYER = 0;
	
	private void Start() {
		_anim = GetComponent<Animator>();
		Animations.CrossFade(_anim, _STARTSTATE, _BASELAYER);
	}
	
	public void GainLife() {
		_anim.SetTrigger(_GAINLIFE);
	}
	
	public void LoseLife() {
		_anim.SetTrigger(_LOSELIFE);
	}
	
}
