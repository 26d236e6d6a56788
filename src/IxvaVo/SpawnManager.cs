/*
 * Holds the shared spawn database asset and the player ID used when offline, reachable through the
 * static _Script.
 */
using UnityEngine;
using MelvoLor.Utility;

namespace IxvaVo
{
    [DisallowMultipleComponent]
    public class SpawnManager : MonoBehaviour
    {
        public GameWorldObjectsDataBase GameObjectsDataBaseTemplate;

        public static SpawnManager _Script;

        [ReadOnly_Utility]
        public string offlinePlayerID = "TestID123432324421";

        private void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                Debug.Log("Destroying LoginClient, theres one in the scene");
                // A second manager destroys its whole GameObject, not just this component.
                Destroy(gameObject);
            }
        }
    }
}
