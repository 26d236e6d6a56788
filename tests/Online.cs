/*
 * Gives each online test its own game server and its own saved-data folder. The server is started
 * from gamedata.json on a port the system picks, and the folder is named by an environment
 * variable. The login scene is then loaded with the scenes registered against that server's port.
 * LogInAria returns once Play becomes interactable. PlayIntoWorld, called after it, waits for UDP
 * authentication, presses Play, and then waits for the world scene, the user's object and quest
 * 1.1.
 */
using System;
using System.IO;
using System.Threading;
using Example;
using GameServer;
using IxvaVo;
using MelvoLor;
using UnityEngine;
using UnityEngine.UI;

namespace GameClient.Tests
{
    // The example's scenes against the server stand-in on a free port, with the saved data in a
    // folder of the test's own.
    public abstract class Online : Frames
    {
        protected readonly GameServerHost Server;
        protected readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

        protected Online()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", PrefsFolder);
            // The server is given port 0, and Start reads Server.Port afterwards, so the server
            // must be started before Start runs.
            Server = new GameServerHost(Path.Combine(AppContext.BaseDirectory, "gamedata.json"), 0);
            Server.Start();
            Start();
        }

        // A start of the game: the scenes registered afresh and the login scene loaded.
        protected void Start()
        {
            EngineHost.Reset();
            Scenes.Register("127.0.0.1", Server.Port);
            EngineHost.LoadFirstScene(Scenes.Login);
            EngineHost.RunFrames(2);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The log hook is removed first, so nothing logged while quitting is recorded.
            Application.Quit();
            Server.Stop();
            Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", null);
        }

        protected static T Find<T>(string name) where T : Component => EngineHost.Find(name).GetComponent<T>();

        protected void LogIn(string name, string email, string password)
        {
            Find<InputField>("UserName").text = name;
            Find<InputField>("Email").text = email;
            Find<InputField>("Password").text = password;
            Find<Button>("Login").Press();
        }

        protected void LogInAria()
        {
            LogIn("Aria", "aria@example.com", "ember123");
            // A wrong password leaves Play non-interactable, so this wait ends only after a
            // successful login.
            RunUntil(() => LoginClient._Script.PlayButton_.interactable);
        }

        protected void PlayIntoWorld(string name = "Aria")
        {
            RunUntil(() => Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth);
            Find<Button>("Play").Press();
            RunUntil(() => EngineHost.ActiveScene == Scenes.World && EngineHost.Find(name) != null);
            RunUntil(() => Zone1Manager._Script.currentQuestID == "1.1");
        }

        /// <summary>
        /// Throws KeyNotFoundException when no user with that ID is in the world's dictionary.
        /// </summary>
        protected static GlobalUser User(string id) => GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary[id].thisGlobalUser;
    }
}
