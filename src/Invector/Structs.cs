/*
 * Plain value structs grouping positions: three vertical points of a box, and the four corners of
 * a clipping plane.
 */
using UnityEngine;

namespace Invector
{
    #region Ragdoll Structs

    public struct BoxPoint
    {
        public Vector3 top, center, bottom;
    }
    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }

    #endregion Ragdoll Structs
}
