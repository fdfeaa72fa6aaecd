/*
 * Draws an editor gizmo path through this object's child transforms and keeps those transforms in
 * path_objs in hierarchy order.
 */
using UnityEngine;
using System.Collections.Generic;

public class pathHolderScript : MonoBehaviour
{
    
    
    private Transform[] childTransforms;
    public Color rayColor = Color.white;
    public List<Transform> path_objs = new List<Transform>();

    /// <summary>
    /// Each gizmo draw clears and refills path_objs from GetComponentsInChildren, which returns
    /// this transform too, so it is skipped.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;														
        childTransforms = GetComponentsInChildren<Transform>();								
        path_objs.Clear();																

        foreach (Transform path in childTransforms)
        {																			
            if (path != this.transform)
            {																			
                path_objs.Add(path);												
            }
        }
        for (int i = 0; i < path_objs.Count; i++)									
        {
            Vector3 position = path_objs[i].position;								
            // Point 0 gets no sphere; each later point gets a line from its predecessor and a
            // 0.3-radius wire sphere, so three children give two segments.
            if (i > 0)																
            {
                Vector3 previous = path_objs[i - 1].position;						

                Gizmos.DrawLine(previous, position);									

                Gizmos.DrawWireSphere(position, 0.3f);							
            }
        }
    }
}
