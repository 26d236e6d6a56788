/*
 * Builds an empty container hierarchy under this object in Awake: a NetworkContainers parent that
 * holds a global user container and a device user container. The first enabled instance is kept in
 * the static _Script.
 */
using UnityEngine;
using UnityEngine.UI;
using MelvoLor;

namespace IxvaVo
{
    public class Network_Container_Spawner : MonoBehaviour
    {
        public static Network_Container_Spawner _Script;


        // Containers
        public GameObject NetworkContainers;
        public GameObject GlobalUserContainer;
        public GameObject NetworkCameraContainer;

        public GameObject DeviceUserContainer; 

        private void OnEnable()
        {
            // The first instance to be enabled becomes the shared reference, and later ones
            // disable themselves. Awake has already run by then, so a disabled duplicate still has
            // its own containers.
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                enabled = false;
            }
        }

        private void Awake()
        {
            NetworkContainers = new GameObject();
            NetworkContainers.transform.SetParent(gameObject.transform);
            NetworkContainers.name = nameof(NetworkContainers);


            GlobalUserContainer = new GameObject();
            GlobalUserContainer.transform.SetParent(NetworkContainers.transform);
            GlobalUserContainer.name = "Network_Global_Users_Container";

            DeviceUserContainer = new GameObject();
            DeviceUserContainer.transform.SetParent(NetworkContainers.transform);
            DeviceUserContainer.name = nameof(DeviceUserContainer);
        }
    }
}
