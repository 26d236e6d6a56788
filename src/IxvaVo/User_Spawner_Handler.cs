/*
 * Spawns the player's global user object at start and, when logged in, keeps other users in step
 * through TCP messages. Start instantiates the prefab from the SpawnManager's database and places
 * it at the saved body location when online, or at spawnPoint when offline. Spawn_User messages
 * reuse a pooled object or instantiate a new one, and Disconnect_GlobalUser messages unregister a
 * user and return its object to the database's pool. Every spawn goes through SpawnGlobalUser,
 * which registers the entity in GameWorld's user dictionary keyed by ID.
 */
using UnityEngine;
using MelvoLor;
using MelvoLor.Utility;
using System.Linq;

namespace IxvaVo
{
    public class User_Spawner_Handler : MonoBehaviour
    {
        /// <summary>
        /// Read from SpawnManager._Script in Start, so that reference must already be set by then.
        /// </summary>
        private GameWorldObjectsDataBase gameWorldObjectsDataBase;

        public Transform spawnPoint;

        /// <summary>
        /// Online only when a LoginClient exists with a non-empty user ID; SpawnGlobalUser reads
        /// this flag to set isConnected and the device user flag.
        /// </summary>
        [ReadOnly_Utility]
        public bool isOnline;

        private void Start()
        {
            gameWorldObjectsDataBase = SpawnManager._Script.GameObjectsDataBaseTemplate;
            // Spawn User
            if (gameWorldObjectsDataBase.globalUserPrefab != null)
            {
                GameObject obj = Instantiate(gameWorldObjectsDataBase.globalUserPrefab);

                if (LoginClient._Script != null && LoginClient._Script.CurrentUser_UniqueID != string.Empty)
                {
                    isOnline = true;
                    // Network spawns and disconnects are handled only when online; offline, no
                    // listener is added.
                    Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += Tcp_Listener;

                    // Online, the spawn location is the character's saved body location taken from
                    // LoginClient's entity.
                    SpawnGlobalUser(
                                LoginClient._Script.CurrentUser_NAME,
                                LoginClient._Script.CurrentUser_UniqueID,
                                LoginClient._Script._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.position,
                                LoginClient._Script._Entity.IdentityData.Character.GameWorld_Location.BODY_LOCATION.rotation,
                                obj);
                }
                else
                {
                    isOnline = false;

                    // Offline, the spawn point's world position and Euler angles are copied field
                    // by field into the templates that SpawnGlobalUser expects.
                    Vector3Template POS = new Vector3Template();
                    POS.x = spawnPoint.position.x;
                    POS.y = spawnPoint.position.y;
                    POS.z = spawnPoint.position.z;

                    Vector3Template ROT = new Vector3Template();
                    ROT.x = spawnPoint.eulerAngles.x;
                    ROT.y = spawnPoint.eulerAngles.y;
                    ROT.z = spawnPoint.eulerAngles.z;


                    SpawnGlobalUser("Offline_Player", SpawnManager._Script.offlinePlayerID, POS, ROT, obj);
                }
            }
            else
            {
                Debug.LogError("Cant Find the objec to spawn: The Spawnable Objects - Container scriptable-object Isnt Available");
            }
        }

        /// <summary>
        /// Handles two TCP event names and ignores any other. Both read the entity ID from the
        /// Entity_id field of the event data.
        /// </summary>
        public void Tcp_Listener(string event_name, DratelinNetEvent_TCP e)
        {
            switch (event_name)
            {
                case "Spawn_User":

                    string NAME = e.data()["Entity_USER_ACCOUNT_NAME"].str;
                    string ID = e.data()["Entity_id"].str;

                    // Position and rotation come from Entity_BODY_LOCATION, with the rotation
                    // given as Euler angles.
                    Vector3Template POS = new Vector3Template();
                    POS.x = e.data()["Entity_BODY_LOCATION"]["POSITION"]["x"].f;
                    POS.y = e.data()["Entity_BODY_LOCATION"]["POSITION"]["y"].f;
                    POS.z = e.data()["Entity_BODY_LOCATION"]["POSITION"]["z"].f;

                    Vector3Template ROT = new Vector3Template();
                    ROT.x = e.data()["Entity_BODY_LOCATION"]["ROTATION"]["x"].f;
                    ROT.y = e.data()["Entity_BODY_LOCATION"]["ROTATION"]["y"].f;
                    ROT.z = e.data()["Entity_BODY_LOCATION"]["ROTATION"]["z"].f;

                    GameObject obj;

                    // A pooled object from an earlier disconnect is taken out of this handler's
                    // hierarchy and reactivated before reuse; when the pool is empty, a new
                    // instance is made.
                    if (SpawnManager._Script.GameObjectsDataBaseTemplate.globalUserPrefab_SpawnPool.Count > 0)
                    {
                        obj = SpawnManager._Script.GameObjectsDataBaseTemplate.globalUserPrefab_SpawnPool.Dequeue();
                        obj.transform.SetParent(null);
                        obj.SetActive(true);
                    }
                    else
                    {
                        obj = Instantiate(gameWorldObjectsDataBase.globalUserPrefab);
                    }

                    SpawnGlobalUser(NAME, ID, POS, ROT, obj);

                    break;

                case "Disconnect_GlobalUser":

                    // Acts only for a registered user still marked connected, so a repeated
                    // disconnect for the same ID does nothing.
                    if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(e.data()["Entity_id"].str)
                        &&
                        GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[e.data()["Entity_id"].str].thisGlobalUser.isConnected == true)
                    {
                        GlobalUser thisUser = GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[e.data()["Entity_id"].str].thisGlobalUser;
                        thisUser.isConnected = false;
                        thisUser.isSpawn_Completed = false;

                        // pool gameobject and clear its imediate network identity data
                        SpawnManager._Script.GameObjectsDataBaseTemplate.globalUserPrefab_SpawnPool.Enqueue(thisUser.gameObject);
                        // Queued for reuse by Spawn_User and parked under this handler until then.
                        thisUser.transform.SetParent(this.transform);

                        thisUser._Entity._Network_Listener.stopUpdating = true;
                        // Removing the ID lets a later Spawn_User with the same ID register again,
                        // since SpawnGlobalUser skips IDs already in the dictionary.
                        GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.Remove(e.data()["Entity_id"].str);
                        thisUser._Entity.IdentityData.ID = "";
                        thisUser._Entity.IdentityData.NAME = "";

                        thisUser.gameObject.SetActive(false);

                        print(string.Format("{0}Disconnected", e.data()["Entity_id"].str));
                    }

                    break;
            }
        }

        /// <summary>
        /// Places obj, names it, fills in its GlobalUser and Entity identity, and registers it. It
        /// returns without doing anything when GameWorld._Script is null or the ID is already
        /// registered, so the Dictionary.Add below never meets a duplicate key.
        /// </summary>
        private void SpawnGlobalUser(string Name, string ID, Vector3Template position, Vector3Template rotation, GameObject obj)
        {
            if (GameWorld._Script == null) { return; }

            // Dont spawn already spawned entities
            if (GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.ContainsKey(ID) == true) { return; }

            if (gameWorldObjectsDataBase.globalUserPrefab == null)
            {
                Debug.LogError("GlobalPlayer_Prefab is missing from objects database template");
            }
            // These checks only log, and execution continues either way.
            if (obj.GetComponent<GlobalUser>() == null || obj.GetComponent<Entity>() == null)
            {
                Debug.LogError("GlobalPlayer_Prefab is missing scripts, there could be more scripts missing");
            }

            // Rotation is read as Euler angles in degrees; for example, (0, 90, 0) turns the
            // object's forward axis to world +X.
            obj.transform.SetPositionAndRotation(new Vector3(position.x, position.y, position.z), Quaternion.Euler(rotation.x, rotation.y, rotation.z));
            obj.name = Name;

            // Get Comps
            GlobalUser GlobalUserComp = obj.GetComponent<GlobalUser>();
            GlobalUserComp._Entity = GlobalUserComp.GetComponent<Entity>(); // Set Entity

            // Updates..
            if (isOnline && ID == LoginClient._Script.CurrentUser_UniqueID || LoginClient._Script == null)
            {
                // Because && binds tighter than ||, this holds either when online with the
                // logged-in user's ID or when there is no LoginClient at all.
                GlobalUserComp.isDeviceUser = true;
            }

            // With a LoginClient present, the device user takes the LoginClient entity's
            // IdentityData, and isConnected mirrors isOnline.
            if (LoginClient._Script != null)
            {
                if (GlobalUserComp.isDeviceUser == true)
                {
                    GlobalUserComp._Entity.IdentityData = LoginClient._Script._Entity.IdentityData; // Set Identity
                }
                GlobalUserComp.isConnected = isOnline;
            }

            // Set after the identity assignment above, so the entity carries the ID and name
            // passed in.
            GlobalUserComp._Entity.IdentityData.ID = ID;
            GlobalUserComp._Entity.IdentityData.NAME = Name;

            if (GlobalUserComp._Entity.thisGlobalUser == null) { GlobalUserComp._Entity.thisGlobalUser = GlobalUserComp; } //setup if there is none

            GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary.Add(ID, GlobalUserComp._Entity);

            // _Start runs last, once the object is placed, identified and registered.
            GlobalUserComp._Start();
        }
    }
}
