/*
 * Fires the explode animation trigger. A null position, as ExplodingEnemy passes, leaves the
 * object where it is.
 */
using UnityEngine;

//Chamada sempre que um elemento for eliminado
public class Explosion : MonoBehaviour
{
	private Animator _anim;
	private int _EXPLODE = Animator.StringToHash("explode");

	private void Start()
	{
		_anim = GetComponent<Animator>();
	}

	public void Explode( Vector3? position )
	{
		if (position.HasValue) transform.position = position.Value;
		_anim.SetTrigger(_EXPLODE);
	}
}
