/*
 * Keeps one static AiAgroManager: the first one enabled claims ManagerScript, and any later one
 * destroys its own component.
 */
using UnityEngine;

namespace IxvaVo{

    public class AiAgroManager : MonoBehaviour
    {
        public static AiAgroManager ManagerScript;

        void OnEnable(){
            if( ManagerScript == null){
                ManagerScript = this;
            }else if (ManagerScript != this){
                Destroy(this);
            }

            
        }
    }
}
