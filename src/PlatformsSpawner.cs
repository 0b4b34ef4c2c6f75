using UnityEngine;
using System;

/// <summary>
/// Reuses pooled platform blocks at the spawn point and rolls which items each reused block
/// carries.
/// </summary>
public class PlatformsSpawner : MonoBehaviour
{
	public PlatformsBlock[] BlocksTypes;
	public float StartPosition;
	public float ResetPosition;
	public int NoMechaBlocksCount;

	public bool SpawningBossFloor;

	private ObjectsPool[] _pools;
	private int _visibleBlocks;

	private int _minedBlocksCount;
	private int _emptyBlocksCount;
	private int _noLifeBlocksCount;
	private bool _spawningMines;
	private bool _mustSpawnLives;
	private bool _mustSpawnMecha;

	private void InitializePools()
	{
		// One pool per block type, each sized to the visible block count.
		_pools = new ObjectsPool[BlocksTypes.Length];
		for (int i = 0; i<BlocksTypes.Length; i++)
		{
			_pools[i] = new ObjectsPool(
				_visibleBlocks, 
				BlocksTypes[i],
				transform.position,
				transform.rotation);
		}

		SpawningBossFloor = false;
	}

	private void CalculateFlags()
	{
		CalculateMinesFlags();
		CalculateLivesFlags();
		CalculateMechaFlags();
	}

	private void CalculateMinesFlags()
	{
		// Equality checks, so the counters must step by one and never skip past the configured
		// maxima.
		bool maxMinedBlocks = (_minedBlocksCount == InGameValues.Instance.MaxContinuousMineBlocks);
		bool maxEmptyBlocks = (_emptyBlocksCount == InGameValues.Instance.MaxContinuousEmptyBlocks);
		// Chance is a 0..1 fraction: with SpawnMinesChance 0.3 the roll passes for 70..99, 30 of
		// 100 values.
		bool rollForMines = (UnityEngine.Random.Range(0, 100) >= 100-(InGameValues.Instance.SpawnMinesChance*100));
		
		if (rollForMines && !_spawningMines)
		{
			//Spawnar nova linha de minas. Começo de uma linha de minas
			_spawningMines = true;
			_minedBlocksCount = 1;
			_emptyBlocksCount = 0;
		}
		else if (rollForMines && _spawningMines && !maxMinedBlocks)
		{
			//Incrementar contagem das linhas de minas
			_minedBlocksCount++;
		}
		else if (rollForMines && _spawningMines && maxMinedBlocks)
		{
			//Prevenir mais de N blocos de mina colocados na mesma linha
			_spawningMines = false;
			_minedBlocksCount = 0;
			_emptyBlocksCount = 1;
		}
		else if (!rollForMines && _spawningMines)
		{
			//Finalizar linha de minas caso a rolagem seja negativa
			_spawningMines = false;
			_minedBlocksCount = 0;
			_emptyBlocksCount = 1;
		}
		else if (!rollForMines && !_spawningMines && !maxEmptyBlocks)
		{
			//Incrementar contagem de linhas vazias
			_emptyBlocksCount++;
		}
		else if (!_spawningMines && maxEmptyBlocks)
		{
			//Prevenir mais de N linhas sem mina
			_spawningMines = true;
			_minedBlocksCount = 1;
			_emptyBlocksCount = 0;
		}
	}

	private void CalculateLivesFlags()
	{
		bool maxNoLifeBlocks = (_noLifeBlocksCount >= InGameValues.Instance.MaxContinuousNoLifeBlocks);
		bool rollForLife = (UnityEngine.Random.Range(0, 100) >= 100-(InGameValues.Instance.SpawnLifeChance*100));
		bool isTransformed = (InGameManager.Instance.Player is Mecha);

		// No lives are offered while the player is in the mech, but the gap still grows.
		if (isTransformed)
		{
			_mustSpawnLives = false;
			_noLifeBlocksCount++;
		}
		else if (rollForLife || maxNoLifeBlocks)
		{
			_mustSpawnLives = true;
			_noLifeBlocksCount = 0;
		}
		else
		{
			_mustSpawnLives = false;
			_noLifeBlocksCount++;
		}
	}

	private void CalculateMechaFlags()
	{
		// Spacing rules: under MinSpaceBetweenMechas blocks none spawns; at
		// MaxContinuousNoMechaBlocks one is forced.
		bool maxBlocksWithoutMecha = (NoMechaBlocksCount >= InGameValues.Instance.MaxContinuousNoMechaBlocks);
		bool minBlocksWithoutMecha = (NoMechaBlocksCount < InGameValues.Instance.MinSpaceBetweenMechas);
		bool rollForMecha = (UnityEngine.Random.Range(0, 100) >= 100 - (InGameValues.Instance.SpawnMechaChance * 100));
		bool isTransformed = (InGameManager.Instance.Player is Mecha);
		
		if (isTransformed)
		{
			_mustSpawnMecha = false;
			NoMechaBlocksCount = 0;
		}
		else if (minBlocksWithoutMecha)
		{
			_mustSpawnMecha = false;
			NoMechaBlocksCount++;
		}
		else if (!minBlocksWithoutMecha && !maxBlocksWithoutMecha)
		{
			if (rollForMecha)
			{
				_mustSpawnMecha = true;
				NoMechaBlocksCount = 0;
			}
			else
			{
				_mustSpawnMecha = false;
				NoMechaBlocksCount++;
			}
		}
		else if (maxBlocksWithoutMecha)
		{
			_mustSpawnMecha = true;
			NoMechaBlocksCount = 0;
		}
	}
	
	public void Initialize()
	{
		_visibleBlocks = InGameValues.Instance.VisibleBlocks;

		// Mirrors the start point about x = 0; a spawner at x = 12 resets blocks once they pass x
		// = -12.
		StartPosition = transform.position.x;
		ResetPosition = transform.position.x * -1;

		InitializePools();

		_minedBlocksCount = 0;
		_emptyBlocksCount = 0;
		_noLifeBlocksCount = 0;
		// Starts above zero so the mech spacing rule does not count the first blocks as just after
		// a mech.
		NoMechaBlocksCount = 2;
		_spawningMines = false;
	}

	//Sempre que um elemento de cenário precisar ser reposicionado, esta função é chamada
	public void OnPlatformsBlockDisabled(PlatformsBlock block, float overflow)
	{
		block.gameObject.SetActive(false);

		//Pegar um objeto desta classe para reposicionar, mantendo a consistência do gameplay
		int index = SpawningBossFloor? (BlocksTypes.Length-1) : 
			UnityEngine.Random.Range(0, BlocksTypes.Length - 1);//Ultimo objeto do array de platformas é o de preparação para boss, por isso excluimos-o via código

		//Ir para o pool daquele tipo de objeto
		ObjectsPool pool = _pools[index];

		//SE há objetos desativados, então ative um e reposicione-o
		PlatformsBlock platform = pool.ActivateObject() as PlatformsBlock;
		// The overflow is added so the new block continues exactly where the old one passed the
		// limit, leaving no gap.
		platform.transform.position = new Vector3(
			transform.position.x + overflow,
			transform.position.y,
			transform.position.z);

		//Rolar chances de spawn dois items por floor
		CalculateFlags();

		platform.ResetMines(_spawningMines);
		platform.ResetLives(_mustSpawnLives);
		_mustSpawnLives = false;

		platform.ResetMechaSuit(_mustSpawnMecha);
		_mustSpawnMecha = false;
	}
}
