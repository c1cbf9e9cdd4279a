/*
 * While Cubie is inside this trigger it is parented to this object, so it moves along with it.
 * Leaving detaches it to the scene root.
 */
using UnityEngine;

public class AttachToInvisible : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Landed on invisiplane: OnColliderEnter: col = " + other.name);
		if(other.name.Equals("Cubie"))
		{
			GameObject cubie = GameObject.Find ("Cubie");
			cubie.transform.SetParent(gameObject.transform);
		}
	}

	void OnTriggerExit(Collider other)
	{
		Debug.Log("Landed on invisiplane: OnColliderExit: col = " + other.name);
		if (other.name.Equals("Cubie"))
		{
			GameObject cubie = GameObject.Find ("Cubie");
			cubie.transform.SetParent(null);
		}
	}
}
