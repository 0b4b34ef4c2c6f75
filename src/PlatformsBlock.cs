using UnityEngine;

/// <summary>
/// A recycled platform segment that scrolls left and owns pooled mines, extra lives and at most one
/// mech suit, all re-placed each time the block is reused.
/// </summary>
public class PlatformsBlock : ScrollingElement
{
	public Mine MineType;
	public Transform[] MinesSpots;

	public ExtraLife ExtraLifeType;
	public Transform[] ExtraLivesSpots;

	public MechaSuit MechaSuitType;
	public Transform MechaSuitSpot;

	private ObjectsPool _mines;
	private ObjectsPool _lives;

	private MechaSuit _mechaSuit;

	protected override void Awake()
	{
		base.Awake();

		// Pool sizes match the spot arrays so index i of the pool always pairs with spot i in the
		// reset loops below.
		_mines = new ObjectsPool(MinesSpots.Length, MineType, transform.position, Quaternion.identity);

		_lives = new ObjectsPool(ExtraLivesSpots.Length, ExtraLifeType, transform.position, Quaternion.identity);

		// The mech suit is optional per block; when either reference is missing the block never
		// carries one.
		if (MechaSuitSpot != null && MechaSuitType != null)
		{
			_mechaSuit = (MechaSuit)Instantiate(MechaSuitType, MechaSuitSpot.position, Quaternion.identity);
			_mechaSuit.gameObject.SetActive (false);
		}
	}

	//Ao atingir a posição pré-definida, o processo de reset deste objeto ocorre
	protected override float GetResetPosition ()
	{
		return InGameManager.Instance.PlatformsSpawner.ResetPosition;
	}

	//Informa ao spawner que devemos mover-nos (numa válvula de escape mais segura, mas levemente custosa de recursos)
	//para dentro da "pool" de elementos para desativar-nos e ser ativado no momento propício
	protected override void OnReachLimitPosition(float overflow)
	{
		InGameManager.Instance.PlatformsSpawner.OnPlatformsBlockDisabled(this, overflow);
	}

	public void ResetMines(bool active)
	{
		// Items are re-parented to the block so they scroll with it, then moved onto their spots
		// and reset.
		for (int i = 0; i<_mines.Objects.Length; i++)
		{
			Mine mn = _mines.Objects[i] as Mine;
			mn.transform.parent = transform;
			mn.transform.position = MinesSpots[i].position;
			mn.gameObject.SetActive(active);
			mn.Reset();
		}
	}

	public void ResetLives(bool active)
	{
		for (int i = 0; i<_lives.Objects.Length; i++)
		{
			ExtraLife xl = _lives.Objects[i] as ExtraLife;
			xl.transform.parent = transform;
			xl.transform.position = ExtraLivesSpots[i].position;
			xl.gameObject.SetActive(active);
			xl.Reset();
		}
	}

	public void ResetMechaSuit(bool active)
	{
		if (MechaSuitSpot != null && MechaSuitType != null)
		{
			_mechaSuit.transform.parent = transform;
			_mechaSuit.transform.position = MechaSuitSpot.position;
			_mechaSuit.gameObject.SetActive(active);
			_mechaSuit.Reset();
		}
	}
}
