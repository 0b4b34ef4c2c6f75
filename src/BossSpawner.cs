/*
 * Keeps the boss instances in a pool and runs the boss cycle. ScheduleBoss waits BossSpawnPeriod.
 * BeginSpawnBoss switches the platforms to the boss floor and starts the battle audio. After
 * BossPreparationPeriod, FinishSpawnBoss shows the health bar and activates a boss. OnBossKilled
 * undoes this and schedules the next one.
 */
using UnityEngine;
using UnityEngine.UI;

//Todo o conteúdo de BossSpawner é análogo a encontrado em DroneSpawner
public class BossSpawner : MonoBehaviour
{
	public Boss[] BossTypes;
	public CanvasGroup BossHealthBar;
	public Image BossCurrentHealth;
	public Transform[] PositioningSpots;

	private ObjectsPool _bosses;
	
	private void Start()
	{
		// An empty BossTypes array leaves _bosses unset.
		if (BossTypes.Length <= 0) return;

		for (int i = 0; i < BossTypes.Length; i++)
		{
			// Replaces each prefab reference with a scene instance, and the pool is then built
			// from these instances.
			BossTypes[i] = (Boss) Instantiate(BossTypes[i], transform.position, Quaternion.identity);
		}
		_bosses = new ObjectsPool(BossTypes, false);
	}

	private void BeginSpawnBoss()
	{
		InGameManager.Instance.PlatformsSpawner.SpawningBossFloor = true;
		AudioManager.Instance.PlayBossGroan();
		AudioManager.Instance.StartBossBattle();
		Invoke("FinishSpawnBoss", InGameValues.Instance.BossPreparationPeriod);
	}

	private void FinishSpawnBoss()
	{
		// Abandons the spawn if the player has died or the game has stopped during the preparation
		// period.
		if (InGameManager.Instance.IsDead || !InGameManager.Instance.IsRunning) return;
		BossCurrentHealth.fillAmount = 1;
		BossHealthBar.alpha = 1;
		Boss boss = _bosses.ActivateObject() as Boss;
		boss.transform.position = transform.position;
		boss.Spawn();
	}

	public void ScheduleBoss()
	{
		Invoke("BeginSpawnBoss", InGameValues.Instance.BossSpawnPeriod);
	}

	public void OnBossKilled(Boss boss)
	{
		BossHealthBar.alpha = 0;
		InGameManager.Instance.PlatformsSpawner.SpawningBossFloor = false;
		AudioManager.Instance.FinishBossBattle();
		boss.gameObject.SetActive(false);
		ScheduleBoss();
	}
}
