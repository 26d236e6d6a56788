/*
 * Sorcerer class component with its template and owning user fields; Set_Default_Values has an
 * empty body.
 */
using UnityEngine;

namespace IxvaVo
{
    public class Sorcerer_Class : MonoBehaviour
    {
        [SerializeField] public GameClassTemplate SORCERER_CLASS_DATA;
        public GlobalUser thisGlobalUser;

        public void Set_Default_Values()
        {
            
        }
    }
}
