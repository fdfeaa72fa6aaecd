/*
 * Bit flags for top, center and bottom hit points, combinable with bitwise OR.
 */
using UnityEngine;

namespace Invector
{
    [System.FlagsAttribute]
    public enum HitBarPoints
    {
        None = 0x0,
        Top = 0x1,
        Center = 0x2,
        Bottom = 0x4,
    }
}
