/*
 * Empty component type with no fields or methods.
 */
using UnityEngine;

namespace IxvaVo{

    public class EntityMesh : MonoBehaviour {
        
    }
}
