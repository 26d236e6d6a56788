/*
 * Loads the logged-in user's documents from the server, then switches to the game scene. Start
 * checks that the network is connected and a user ID is present, subscribes Tcp_Listener, and
 * starts LoadGameWorldScene. That coroutine fades in the splash, waits for UDP authentication and
 * requests only the inventory. Each reply handled by Tcp_Listener stores its data, sets its flag
 * and requests the next document, so the eight documents arrive as a fixed chain. The coroutine
 * polls those flags in the same order, runs a short progress bar and sets isUserDocumentComplete,
 * which Update turns into a single LoadScene call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MelvoLor;
using MelvoLor.Utility;

namespace IxvaVo
{
    /// <summary>
    /// Load the game world up to the user stage;
    /// 
    /// User stage is when the user is actually receiving data from the server 
    /// </summary>
    public class GameLoader : MonoBehaviour
    {
        /// <summary>
        /// One request object, created in Start and reused for every document: each
        /// RequestUserDocument method overwrites event_name and data_type before emitting, so none
        /// of them may run before Start has built it.
        /// </summary>
        GameClient_Data_Download_REQUEST request; 
        /// <summary>
        /// Taken from the logged-in entity in Start; the location handlers write into it, and the
        /// body-location handler copies its GameWorld_Location back onto the entity.
        /// </summary>
        LivingEntity_DataBaseTemplate livingEntityDataBase; 
        public Image splashImage;
        /// <summary>
        /// Name of the scene that Update loads once every document has arrived.
        /// </summary>
        public string loadLevel;
        /// <summary>
        /// Hidden by Load and shown only for the short progress step after the last document.
        /// </summary>
        public Slider loadingProgressBar;
        /// <summary>
        /// Kept so the coroutine can stop itself on a UDP timeout and so OnDisable can stop it.
        /// </summary>
        public Coroutine loadlevel_Coroutine;

        /// <summary>
        /// Set when a ServerUserSpawned message arrives; the load sequence does not wait on it.
        /// </summary>
        [SerializeField, ReadOnly_Utility]
        private bool isServerUserSpawned = false;
        /// <summary>
        /// Set only at the end of LoadGameWorldScene; Update uses it to start the scene load.
        /// </summary>
        [SerializeField, ReadOnly_Utility]
        private bool isUserDocumentComplete = false;
        /// <summary>
        /// Keeps Update from calling LoadScene again on later frames.
        /// </summary>
        [SerializeField, ReadOnly_Utility]
        private bool isLoadingGameScene = false;



        /// <summary>
        /// One flag per requested document. Tcp_Listener sets each one and the coroutine polls them
        /// in the same order as the request chain.
        /// </summary>
        [SerializeField, ReadOnly_Utility]
        private bool isInventory_Loaded = false;

        [SerializeField, ReadOnly_Utility]
        private bool isSoul_Location_Loaded = false;

        [SerializeField, ReadOnly_Utility]
        private bool isBody_Location_Loaded = false;

        [SerializeField, ReadOnly_Utility]
        private bool isCharacter_Identity_Loaded = false;

        [SerializeField, ReadOnly_Utility]
        private bool isCharacter_AbilityScore_Loaded = false;

        [SerializeField, ReadOnly_Utility]
        private bool isCharacter_Body_Identity_Loaded = false;

        [SerializeField, ReadOnly_Utility]
        private bool isCharacter_Body_Endurance_Loaded = false;
        [SerializeField, ReadOnly_Utility]
        private bool isCharacter_Body_Movement_Stat_Loaded = false;


        /// <summary>
        /// Both checks must pass: with no connection, or an empty user ID, nothing is subscribed or
        /// loaded and this screen stays as it is.
        /// </summary>
        void Start()
        {
            if (Dratelin_Net._Script != null && Dratelin_Net._Script.Connected)
            {
                if (LoginClient._Script !=null && LoginClient._Script.CurrentUser_UniqueID != string.Empty)
                {
                    request  = new GameClient_Data_Download_REQUEST();
                    livingEntityDataBase = LoginClient._Script._Entity.IdentityData;

                    // Subscribed before Load, so the listener is already in place when the first
                    // request goes out from the coroutine.
                    Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += Tcp_Listener;
                    Load();
                }
            }
        }

        void Update()
        {
            // Polled every frame; the second condition makes the scene load happen exactly once.
            if(isUserDocumentComplete && isLoadingGameScene == false)
            {
                SceneManager.LoadScene(loadLevel);
                isLoadingGameScene = true;  
            }
        }

        void Load()
        {
            loadingProgressBar.gameObject.SetActive(false);
            loadlevel_Coroutine = StartCoroutine(LoadGameWorldScene());
        }

        IEnumerator LoadGameWorldScene()
        {
            // Alpha starts at zero so the 1.5-second CrossFadeAlpha in FadeIn rises from invisible
            // to full.
            splashImage.canvasRenderer.SetAlpha(0.0f);
            FadeIn();
            if (Dratelin_Net._Script != null)
            {
                // Make Sure That the Game Client UDP component is Authenticated ==> 
                // WAIT FOR 5 Seconds =====> IF Timeout is Called ==> 
                // break coroutine
                // log server error
                if (Dratelin_Net_Udp_Authenticator._Script != null)
                {
                    // A fixed five-second wait, after which the timeout flag is checked once. If
                    // no authenticator exists, the wait is skipped and the inventory request goes
                    // out at once.
                    yield return new WaitForSeconds(5f);

                    if (Dratelin_Net_Udp_Authenticator._Script.isConnectionTimeOut)
                    {
                        // On timeout the coroutine stops itself and ends; no flag is set, so
                        // Update never loads the scene.
                        if(loadlevel_Coroutine !=null)
                        {
                            StopCoroutine(loadlevel_Coroutine);
                            Debug.LogError("Loading NeverRage GameWorld Failed==>Game UDP Component is not Authenticated and GameClient Connection TimedOut");
                            yield break;
                        }
                    }
                }
                // Only the first document is requested here; every later request is sent from
                // Tcp_Listener when the previous reply arrives.
                RequestUserDocument_UserInventory();

                #region LOAD EVERYTHING FIRST STAGE

                // Each loop re-checks every 2.5 s. Because replies come in chain order, these
                // loops clear in turn. If a reply never arrives, the coroutine keeps logging and
                // waiting.
                while (isInventory_Loaded == false)
                {
                    Debug.Log("Inventory Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }
                while (isSoul_Location_Loaded == false)
                {
                    Debug.Log("Soul_Location Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }

                while (isBody_Location_Loaded == false)
                {
                    Debug.Log("Body_Location Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }
                while (isCharacter_Identity_Loaded == false)
                {
                    Debug.Log("Character_Identity Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }
                while (isCharacter_AbilityScore_Loaded == false)
                {
                    Debug.Log("Character_AbilityScore Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }
                while (isCharacter_Body_Identity_Loaded == false)
                {
                    Debug.Log("Character_Body_Identity Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }
                while (isCharacter_Body_Endurance_Loaded == false)
                {
                    Debug.Log("Character_Body_Endurance Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }
                while (isCharacter_Body_Movement_Stat_Loaded == false)
                {
                    Debug.Log("Character_Body_Movement_Stat Not Loaded");
                    yield return new WaitForSeconds(2.5f);
                }
                // The 2.5-second fade matches the wait that follows, so the bar appears once the
                // splash is gone.
                FadeOut();

                yield return new WaitForSeconds(2.5f);
                loadingProgressBar.gameObject.SetActive(true);
                // The bar goes 0 → 0.5, then 2.5 s later to 1.0, and is hidden. From the last
                // document to isUserDocumentComplete takes about 2.5 + 2.5 = 5 s.
                loadingProgressBar.value = 0.0f;

                loadingProgressBar.value += 0.5f;
                yield return new WaitForSeconds(2.5f);
                loadingProgressBar.value += 0.5f;

                loadingProgressBar.gameObject.SetActive(false);
                // Update sees this on a following frame and loads loadLevel.
                isUserDocumentComplete = true;
                yield return null;
                #endregion
            }

        }

        /// <summary>
        /// Fades over 1.5 s to full alpha using scaled time, since ignoreTimeScale is false.
        /// </summary>
        private void FadeIn()
        {
            splashImage.CrossFadeAlpha(1.0f, 1.5f, false);
        }
        /// <summary>
        /// Fades over 2.5 s to transparent, also in scaled time.
        /// </summary>
        private void FadeOut()
        {
            splashImage.CrossFadeAlpha(0f, 2.5f, false);
        }

        /// <summary>
        /// Every request method sets the same event name plus a data_type, then emits. That
        /// data_type is the value Tcp_Listener matches in the reply. entity_ID and request are left
        /// as they are.
        /// </summary>
        private void RequestUserDocument_UserInventory()
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Inventory";

            Dratelin_Net._Script.Emit(request);
        }
        private void RequestUserDocument_Soul_Location()
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Soul_Location";

            Dratelin_Net._Script.Emit(request);
        }
        private void RequestUserDocument_Body_Location()
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Body_Location";

            Dratelin_Net._Script. Emit(request);
        }

        private void RequestUserDocument_Character_Identity()
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Character_Identity";

            Dratelin_Net._Script. Emit(request);
        }
        private void RequestUserDocument_Character_AbilityScore()
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Character_AbilityScore";

            Dratelin_Net._Script. Emit(request);
        }
        private void RequestUserDocument_Character_Body_Identity()
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Character_Body_Identity";

            Dratelin_Net._Script. Emit(request);
        }
        private void RequestUserDocument_Character_Body_Endurance()
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Character_Body_Endurance";

            Dratelin_Net._Script. Emit(request);
        }
        /// <summary>
        /// Sends the data_type Character_Body_Movement_Stat, which is the string the last listener
        /// branch matches.
        /// </summary>
        private void RequestUserDocument_Character_Movement_Stat() 
        {
            request.event_name = "GetGlobalUserDocument";
            request.data_type = "Character_Body_Movement_Stat";

            Dratelin_Net._Script. Emit(request);
        }

        /// <summary>
        /// Dispatches on the fields of e, not on the event_name argument. A ServerUserSpawned event
        /// is checked first, then the data_type. Each document branch sets its flag and emits the
        /// next request, which drives the whole chain.
        /// </summary>
        void Tcp_Listener(string event_name, DratelinNetEvent_TCP e)
        {
            if (e.event_name =="ServerUserSpawned")
            {
                Debug.Log("ServerUser Loaded");
                isServerUserSpawned = true;
            }
            else if (e.data_type =="Inventory")
            {
                // The inventory is kept as the raw string under USER_INVENTORY.
                LoginClient._Script._Entity.IdentityData.Inventory.ITEMSID_Array = e.data()["USER_INVENTORY"].str;
                isInventory_Loaded = true;
                Debug.Log("inventory received==>");
                RequestUserDocument_Soul_Location();
            }
            else if (e.data_type == "Soul_Location")
            {
                // The zone number and the position and rotation x, y, z values are read as floats
                // from the nested soul-location object into livingEntityDataBase.
                livingEntityDataBase.Character.GameWorld_Location.SOUL_LOCATION.Zone_Number = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_SOUL_LOCATION"]["ZONE_NUMBER"].f;
                livingEntityDataBase.Character.GameWorld_Location.SOUL_LOCATION.position.x = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_SOUL_LOCATION"]["POSITION"]["x"].f;
                livingEntityDataBase.Character.GameWorld_Location.SOUL_LOCATION.position.y = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_SOUL_LOCATION"]["POSITION"]["y"].f;
                livingEntityDataBase.Character.GameWorld_Location.SOUL_LOCATION.position.z = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_SOUL_LOCATION"]["POSITION"]["z"].f;

                livingEntityDataBase.Character.GameWorld_Location.SOUL_LOCATION.rotation.x = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_SOUL_LOCATION"]["ROTATION"]["x"].f;
                livingEntityDataBase.Character.GameWorld_Location.SOUL_LOCATION.rotation.y = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_SOUL_LOCATION"]["ROTATION"]["y"].f;
                livingEntityDataBase.Character.GameWorld_Location.SOUL_LOCATION.rotation.z = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_SOUL_LOCATION"]["ROTATION"]["z"].f;

                isSoul_Location_Loaded = true;
                Debug.Log("soul_location received ==>");
                RequestUserDocument_Body_Location();
            }
            else if (e.data_type == "Body_Location")
            {
                livingEntityDataBase.Character.GameWorld_Location.BODY_LOCATION.Zone_Number = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["ZONE_NUMBER"].f;
                livingEntityDataBase.Character.GameWorld_Location.BODY_LOCATION.position.x = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["POSITION"]["x"].f;
                livingEntityDataBase.Character.GameWorld_Location.BODY_LOCATION.position.y = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["POSITION"]["y"].f;
                livingEntityDataBase.Character.GameWorld_Location.BODY_LOCATION.position.z = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["POSITION"]["z"].f;

                livingEntityDataBase.Character.GameWorld_Location.BODY_LOCATION.rotation.x = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["ROTATION"]["x"].f;
                livingEntityDataBase.Character.GameWorld_Location.BODY_LOCATION.rotation.y = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["ROTATION"]["y"].f;
                livingEntityDataBase.Character.GameWorld_Location.BODY_LOCATION.rotation.z = e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["ROTATION"]["z"].f;

                // Runs after both the soul and body locations are filled, so the entity receives
                // both at once.
                LoginClient._Script._Entity.IdentityData.Character.GameWorld_Location = livingEntityDataBase.Character.GameWorld_Location;
                isBody_Location_Loaded = true;
                Debug.Log("Body_Location received ==>"+ e.data()["USER_CHARACTER_GAMEWORLD_LOCATION_BODY_LOCATION"]["POSITION"].str);
                RequestUserDocument_Character_Identity();
            }
            else if (e.data_type == "Character_Identity")
            {
                // Enum.Parse throws if the CLASS string names no GameClassName member. In that
                // case the flag stays unset, the next request is never sent, and the coroutine
                // waits at this step.
                LoginClient._Script._Entity.IdentityData.Character.Identity.CLASS = System.Enum.Parse<GameClassName>(e.data()["CLASS"].str);
                isCharacter_Identity_Loaded = true;
                Debug.Log("Character_Identity received ==>");
                RequestUserDocument_Character_AbilityScore();
            }
            else if (e.data_type == "Character_AbilityScore")
            {
                // The payload is not read here; the branch only marks the step done and continues
                // the chain. The two branches after it do the same.
                isCharacter_AbilityScore_Loaded = true;
                Debug.Log("Character_AbilityScore received ==>");
                RequestUserDocument_Character_Body_Identity();

            }
            else if (e.data_type == "Character_Body_Identity")
            {
                isCharacter_Body_Identity_Loaded = true;
                Debug.Log("Character_Body_Identity received ==>");
                RequestUserDocument_Character_Body_Endurance();
            }
            else if (e.data_type == "Character_Body_Endurance")
            {
                isCharacter_Body_Endurance_Loaded = true;
                Debug.Log("Character_Body_Endurance received ==>");
                RequestUserDocument_Character_Movement_Stat();
            }
            else if (e.data_type == "Character_Body_Movement_Stat")
            {
                // This is the last link: nothing further is requested.
                isCharacter_Body_Movement_Stat_Loaded = true ;
                Debug.Log("Character_Body_Movement_Stat received ==>");
            }
        }

        /// <summary>
        /// Stopping here means re-enabling the object does not resume the load; only Start launches
        /// it.
        /// </summary>
        void OnDisable()
        {
            if(loadlevel_Coroutine !=null)
            {
                StopCoroutine(loadlevel_Coroutine);
            }
        }

        /// <summary>
        /// Removes the Start subscription so the network component keeps no handler for a destroyed
        /// object.
        /// </summary>
        void OnDestroy()
        {
            if (Dratelin_Net._Script != null)
            {
                Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= Tcp_Listener;
            }
        }
    }

}
