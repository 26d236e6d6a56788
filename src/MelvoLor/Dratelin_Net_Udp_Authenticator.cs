/*
 * Sends a UDP authentication request for the logged-in user and retries on a timer until the
 * server confirms or the retries run out. Set_Default_Values must be called first, because it is
 * what sets the logged-in flag and the retry limits. After that, FixedUpdate drives
 * Auto_Connect_Game_Client every physics step. That method waits reconnectDelay seconds between
 * attempts, subscribes to TCP messages and sends the request. TCP_Listener ends the loop on a
 * success event by clearing the logged-in flag.
 */
using UnityEngine;
using MelvoLor.Utility;


namespace MelvoLor
{
    [DisallowMultipleComponent]
    public class Dratelin_Net_Udp_Authenticator : MonoBehaviour
    {
        /// <summary>
        /// Single registered instance; OnEnable fills it with the first component enabled.
        /// </summary>
        public static Dratelin_Net_Udp_Authenticator _Script;

     
       /// <summary>
       /// Set only by TCP_Listener on a success event; once true, later timer ticks count trials
       /// but send nothing.
       /// </summary>
       [ReadOnly_Utility] [Tooltip("User Connection Udp Authentication Status...Please log in to finish Network Authentication process!")]    public bool isUDP_Auth;


        [ReadOnly_Utility] [Tooltip("User Login Status")] public bool isUserLoggedInComplete;

        /// <summary>
        /// Once true, Auto_Connect_Game_Client does nothing for the rest of this component's life,
        /// because nothing here resets it.
        /// </summary>
        [Header("Connection Settings")]
        [ReadOnly_Utility]
        public bool isConnectionTimeOut;
        [ReadOnly_Utility]
        public float reconnectDelay;

        /// <summary>
        /// Seconds accumulated since the last attempt; reset to zero after every attempt and after
        /// the timeout check.
        /// </summary>
        [SerializeField] [ReadOnly_Utility] float timeToNextReconnectionDelay;//Next reconnect Time of Delay
        [SerializeField] [ReadOnly_Utility] int reconnectTimeoutTotal;//Time out of Reconnection
        [SerializeField] [ReadOnly_Utility] int reconnectTrials;//Reconection Trias





        /// <summary>
        /// A second enabled copy turns itself off, so only the registered instance runs
        /// FixedUpdate.
        /// </summary>
        private void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            { 
                 enabled = false;
            }
        }

        /// <summary>
        /// Gates the whole retry loop. Example: with a delay of 5 and a limit of 3, attempts happen
        /// at about 5, 10 and 15 seconds, and the timeout flag is set at about 20 seconds.
        /// </summary>
        public void Set_Default_Values()
        {
            isUserLoggedInComplete = true;
            reconnectDelay = 5f;
            timeToNextReconnectionDelay = 0f;
            reconnectTimeoutTotal = 3;
            reconnectTrials = 0;

        }

        /// <summary>
        /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the delay is counted in
        /// physics time.
        /// </summary>
        private void FixedUpdate()
        {

            Auto_Connect_Game_Client();

         }


        public void Subscribe()
        {
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= TCP_Listener;
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += TCP_Listener;
        }

        public void PRINT(string string_inputValue)
        {
            print(string_inputValue);
        }

        public void Auto_Connect_Game_Client()
        {
            if (!isConnectionTimeOut)
            {
                if (isUserLoggedInComplete)
                {
                    if (LoginClient._Script.CurrentUser_UniqueID != null)
                    {
                        // Accumulate time and leave until a full delay has passed; nothing else
                        // runs on these ticks.
                        if (timeToNextReconnectionDelay < reconnectDelay)
                        {
                            timeToNextReconnectionDelay = timeToNextReconnectionDelay + Time.deltaTime;
                            return;
                        }


                        if (reconnectTrials < reconnectTimeoutTotal)
                        {
                            if (LoginClient._Script != null)
                            {
                                if (LoginClient._Script.CurrentUser_UniqueID != string.Empty)
                                {
                                    if (Dratelin_Net._Script != null)
                                    {
                                        if (!isUDP_Auth)
                                        {

                                            Subscribe();

                                            DratelinNet_Udp_Authentication_RequestTemplate authenticationRequest = new DratelinNet_Udp_Authentication_RequestTemplate();
                                            authenticationRequest.event_name = "Auth_Client_UDP";
                                            authenticationRequest._id = LoginClient._Script.CurrentUser_UniqueID;
                                            Dratelin_Net._Script.udpComponnet.Send(authenticationRequest);

                                            print("Udp Auth request Send");
                                        }
                                    }
                                }

                            }
                            // The trial is counted even when nothing was sent, for example when
                            // the ID is empty or authentication already succeeded.
                            reconnectTrials++;
                        }
                        else
                        {
                        
                            if (reconnectTrials >= reconnectTimeoutTotal)
                            {
                                isConnectionTimeOut = true;
                            }
                        }

                        // Restart the wait after both an attempt and the timeout check.
                        timeToNextReconnectionDelay = 0;
                    }
                }
            }
        }


 
        void TCP_Listener(string event_name, DratelinNetEvent_TCP tcp_e)
        {
            switch (event_name)
            {
        
                // Clearing isUserLoggedInComplete stops all further retry work in
                // Auto_Connect_Game_Client.
                case "UDP_Authentication_Success":
                    {

                        print("Udp AuthSuccess ---> Connection Complete!!!");
                        isUDP_Auth = true;
                        isUserLoggedInComplete = false;
                            break;
                    }

                // On an error the retry counter keeps running, so the next attempt still follows
                // after the delay.
                case "UDP_Authentication_Error":
                    {
                            Debug.LogError("Udp Auth Failed==>" + tcp_e.callbackMsg);
                            break;
                    }
            }

        }
        private void OnApplicationQuit()
        {
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= TCP_Listener;
        }
    }

}
