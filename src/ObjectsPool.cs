/*
 * Fixed-size pool of components whose game objects are parked inactive and handed out by
 * activating them.
 */
using UnityEngine;

public class ObjectsPool {

	public Component[] Objects;
	
	public ObjectsPool(int size, Object type, Vector3 defaultPos, Quaternion defaultRot) {
		Objects = new Component[size];
		
		for (int i = 0; i < Objects.Length; i++) {
			Objects[i] = Object.Instantiate(type, defaultPos, defaultRot) as Component;
			Objects[i].gameObject.SetActive(false);
		}
	}
	
	public ObjectsPool(Component[] objects, bool active) {
		Objects = objects;
		
		for (int i = 0; i < Objects.Length; i++)
			Objects[i].gameObject.SetActive(active);
	}
	
	public Component ActivateObject () {
		Component obj = null;
		
		// Activates and returns the first inactive object, or null when all are active; for
		// example, with objects 0 and 1 active, index 2 is returned.
		for (int i = 0; i < Objects.Length && obj == null; i++) {
			if (!Objects[i].gameObject.activeSelf) {
				obj = Objects[i];
				obj.gameObject.SetActive(true);
			}
		}
		
		return obj;
	}
	
}
