/*
 * Destroys its GameObject m_TimeOut seconds after Awake, counted from when the object wakes.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{ 
    public class TimedObjectDestructor : MonoBehaviour
    {

        [SerializeField] private bool m_DetachChildren = false;
        [SerializeField] private float m_TimeOut = 1.0f;              //time till self destruction


        private void Awake()
        {
            Invoke("DestroyNow", m_TimeOut); // calls function after time
        }


        private void DestroyNow()
        {
            if (m_DetachChildren)
            {
                // Unparenting first keeps the children alive, since destroying the parent would
                // destroy them too.
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
