/*
 * Monk class component holding its class template and owning user; Set_Default_Values has an empty
 * body.
 */
using UnityEngine;

namespace IxvaVo
{
    public class Monk_Class : MonoBehaviour
    {
        [SerializeField] public GameClassTemplate MONK_CLASS_DATA;
        public GlobalUser thisGlobalUser;

        public void Set_Default_Values()
        {
            
        }
    }
}
