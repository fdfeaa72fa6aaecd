/*
 * Switches the Rigidbody to physics-driven motion on any collision.
 */
using UnityEngine;

public class TriggerEnter : MonoBehaviour {
    Rigidbody _rigidBody;

    void Awake()
    {
        _rigidBody = GetComponent<Rigidbody>();
    }

	void OnCollisionEnter()
    {
        _rigidBody.isKinematic = false;
    }
	
}
