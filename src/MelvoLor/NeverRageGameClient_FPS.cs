/*
 * Two frame-rate modes; SixtyFPS is first, so a default value is 0.
 */
using UnityEngine;

namespace MelvoLor
{
    public enum NeverRageGameClient_FPS
    {
       SixtyFPS,  ThirtyFPS
    }

}
