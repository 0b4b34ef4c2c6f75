using UnityEngine;

//Plataformas e tudo o mais que se movimenta na tela
public class ScrollingElement : MonoBehaviour
{
	private Rigidbody2D _rigidBody2D;

	protected virtual void Awake()
	{
		_rigidBody2D = GetComponent<Rigidbody2D>();
	}
	
	/// <summary>
	/// Velocity is rewritten every physics step, so speed changes apply to all scrolling elements
	/// at once.
	/// </summary>
	protected virtual void FixedUpdate() 
	{
		_rigidBody2D.velocity = new Vector3(InGameManager.Instance.CurrentSpeed * -1, 0, 0);

		//Sem velocidade, não calcule rolagem
		if (_rigidBody2D.velocity.x == 0) return;

		//Distância do mapa horizontal
		float pos = transform.position.x;
		//Distância do mapa horizontal excedente
		float overflow = Mathf.Abs(GetResetPosition()) + pos;

		if (overflow < 0) OnReachLimitPosition(overflow);
	}

	protected virtual float GetResetPosition()
	{
		return 0f;
	}

	protected virtual void OnReachLimitPosition(float diff)
	{}
}
