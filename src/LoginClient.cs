/*
 * The start of the login screen. At start the cached name and email fill the fields; the login
 * button sends the name, email and password to the server. On success it keeps the user, saves
 * the name and email, starts the UDP authentication and the update check, which enables Play;
 * on an error the alert shows the server's message. Play loads the loading scene. One instance is
 * kept across scenes.
 */
using IxvaVo;
using MelvoLor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoginClient : MonoBehaviour
{
    public static LoginClient _Script;

    public Entity _Entity;

    public InputField loginUserName_InputField;
    public InputField loginUserEmail_InputField;
    public InputField loginUserPassword_InputField;
    public Text loginErrorAlert;
    public Button PlayButton_;
    public Login_Cache login_Cache;
    public string loadingSceneName;

    public string CurrentUser_UniqueID = string.Empty;
    public string CurrentUser_NAME = string.Empty;

    private void OnEnable()
    {
        if (_Script == null)
        {
            _Script = this;
        }
        else if (_Script != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        PlayButton_.interactable = false;
        login_Cache._Fetch_All_Cached_Login_Data();

        if (Dratelin_Net._Script != null)
        {
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += Tcp_Listener;
        }
    }

    public void OnClick_Login()
    {
        LoginPacket packet = new LoginPacket
        {
            name = loginUserName_InputField.text,
            email = loginUserEmail_InputField.text,
            password = loginUserPassword_InputField.text
        };
        Dratelin_Net._Script.Emit(packet);
    }

    public void Enable_Play_Button()
    {
        PlayButton_.interactable = true;
    }

    public void OnClick_Play()
    {
        SceneManager.LoadScene(loadingSceneName);
    }

    void Tcp_Listener(string event_name, DratelinNetEvent_TCP e)
    {
        switch (event_name)
        {
            case "Login_Success":
                CurrentUser_UniqueID = e.data()["_id"].str;
                CurrentUser_NAME = e.data()["NAME"].str;
                _Entity.IdentityData.ID = CurrentUser_UniqueID;
                _Entity.IdentityData.NAME = CurrentUser_NAME;
                _Entity.IdentityData.EMAIL = e.data()["EMAIL"].str;
                login_Cache.SaveUserName_SaveUserEmail(CurrentUser_NAME, _Entity.IdentityData.EMAIL);
                print("Logged in as " + CurrentUser_NAME);

                Dratelin_Net_Udp_Authenticator._Script.Set_Default_Values();
                Launcher_Update_Manager._Script.Check_GameVersion();
                break;

            case "Login_Error":
                loginErrorAlert.text = e.callbackMsg;
                Debug.LogError("Login Failed==>" + e.callbackMsg);
                break;
        }
    }

    private void OnApplicationQuit()
    {
        if (Dratelin_Net._Script != null)
        {
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived -= Tcp_Listener;
        }
    }

    [System.Serializable]
    private class LoginPacket
    {
        public string event_name = "Login";
        public string name;
        public string email;
        public string password;
    }
}
