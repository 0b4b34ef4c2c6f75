/*
 * Base weapon that pre-builds two pools sized by GetTotalBullets: bullets placed at the muzzle,
 * each told this gun is its parent, and impact explosions. Subclasses supply the pool size and the
 * firing; the base size of 0 and the empty FireBullet are defaults to override.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	
	public Bullet BulletType;
	public BulletExplosion BulletExplosionType;
	public Transform BulletsOrigin;
	
	protected ObjectsPool _bulletsPool;
	protected ObjectsPool _explosionsPool;
	
	protected virtual void Start() {
		InitializePools();
	}
	
	private void InitializePools() {
		_bulletsPool = new ObjectsPool(GetTotalBullets(), BulletType, BulletsOrigin.position, BulletsOrigin.rotation);
		
		for (int i = 0; i < _bulletsPool.Objects.Length; ++i) {
			Bullet pistolBullet = _bulletsPool.Objects[i] as Bullet;
			pistolBullet.Parent = this;
		}
		
		_explosionsPool = new ObjectsPool(GetTotalBullets(), BulletExplosionType, BulletsOrigin.position, Quaternion.identity);
	}
	
	protected virtual int GetTotalBullets() {
		return 0;
	}
	
	public virtual void FireBullet() {	
	
	}
	
	public void ShowExplosion(Vector3 position) {
		BulletExplosion explosion = _explosionsPool.ActivateObject() as BulletExplosion;
		explosion.Explode(position);
	}
}
