/*
 * An empty component; the example world puts it on the chest's Ember object.
 */
using UnityEngine;

namespace IxvaVo
{
    public class EmberMissile : MonoBehaviour
    {
    }
}
