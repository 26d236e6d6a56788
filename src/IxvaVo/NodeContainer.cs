/*
 * Static list of the node objects that AI patrol checks. The first instance enabled becomes
 * _Script and any later one destroys its own component.
 */
using UnityEngine;

namespace IxvaVo {

    public class NodeContainer : MonoBehaviour {
        public static NodeContainer _Script;

        public GameObject[] Nodes;

        void OnEnable(){
            if(_Script == null){
                _Script = this;
            }else if (_Script != this){
                Destroy(this);
            }
        }
    }
}
