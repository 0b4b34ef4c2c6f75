/*
 * Keeps a pool with one drone per positioning spot. SpawnDrone runs every DroneSpawnPeriod and
 * activates a drone while the cap is not reached. OnDroneKilled returns the drone and lowers the
 * count.
 */
using UnityEngine;

public class DroneSpawner : MonoBehaviour
{
	public Drone DroneType;
	public Transform[] PositioningSpots;

	private ObjectsPool _drones;
	private int _activeDrones;

	private void Start()
	{
		_drones = new ObjectsPool(PositioningSpots.Length, DroneType, transform.position, Quaternion.identity);
		_activeDrones = 0;
		StartSpawning(InGameValues.Instance.DroneFirstSpawn);
	}

	private void SpawnDrone()
	{
		// With 3 spots there are never more than 3 active drones. No drones spawn during a boss
		// floor.
		if (_activeDrones == _drones.Objects.Length || 
			InGameManager.Instance.IsDead || 
			!InGameManager.Instance.IsRunning ||
			InGameManager.Instance.PlatformsSpawner.SpawningBossFloor) return;

		Drone drone = _drones.ActivateObject() as Drone;
		_activeDrones++;
		drone.transform.position = transform.position;
		drone.Spawn();
	}

	public void StartSpawning(float time)
	{
		// Cancelling first means a repeat call restarts the schedule instead of adding a second
		// one.
		CancelInvoke("SpawnDrone");
		InvokeRepeating("SpawnDrone", time, InGameValues.Instance.DroneSpawnPeriod);
	}	

	public void OnDroneKilled(Drone drone)
	{
		drone.gameObject.SetActive(false);
		_activeDrones--;
	}
}
