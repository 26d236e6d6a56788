/*
 * Runs whole client flows against the server from Online: logging in, UDP authentication, NPC
 * quest updates, the loading screen and spawning. A second player is supplied by OtherClient.
 * Tests set fields and press stub buttons by object name, then advance frames with RunUntil until
 * a game state or a recorded log line appears. Many assertions therefore depend on the exact text
 * the game logs. Tests that need another server, another prefab or another first scene reset the
 * engine and register the scenes themselves before loading.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Example;
using GameServer;
using IxvaVo;
using MelvoLor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace GameClient.Tests
{
    public class OnlineFlowTests : Online
    {
        [Fact]
        public void Login_screen_fills_the_cache_shows_the_password_and_a_wrong_one_in_the_alert_and_a_fighter_loads_as_one()
        {
            // These are stored before Start, so the freshly loaded login scene finds them and
            // copies them into its fields.
            PlayerPrefs.SetString("UserName", "Aria");
            PlayerPrefs.SetString("Email", "aria@example.com");
            Start();
            Assert.Equal("Aria", Find<InputField>("UserName").text);
            Assert.Equal("aria@example.com", Find<InputField>("Email").text);

            // One press switches the password field to plain text.
            Find<Button>("ShowPasswordButton").Press();
            Assert.Equal(InputField.ContentType.Standard, Find<InputField>("Password").contentType);

            // A wrong password is answered only with an alert: the user ID stays empty and Play
            // stays locked.
            LogIn("Aria", "aria@example.com", "wrong");
            RunUntil(() => Find<Text>("Alert").text != "");
            Assert.Equal("Wrong password", Find<Text>("Alert").text);
            Assert.Equal(string.Empty, LoginClient._Script.CurrentUser_UniqueID);
            Assert.False(LoginClient._Script.PlayButton_.interactable);

            // Clearing the stored values first means the UserName asserted below can only have
            // been written by this login.
            PlayerPrefs.DeleteAll();
            LogIn("Brom", "brom@example.com", "shield456");
            RunUntil(() => LoginClient._Script.CurrentUser_UniqueID != string.Empty);
            // The ID and email come from the server's data file for Brom.
            Assert.Equal("u-brom-0002", LoginClient._Script._Entity.IdentityData.ID);
            Assert.Equal("brom@example.com", LoginClient._Script._Entity.IdentityData.EMAIL);
            Assert.Equal("Brom", PlayerPrefs.GetString("UserName"));

            PlayIntoWorld("Brom");
            Assert.Equal(GameClassName.Fighter, User("u-brom-0002")._Entity.IdentityData.Character.Identity.CLASS);
            // One more frame runs before the animator's isInCombat flag is read; the test takes
            // that flag as the sign of a fighter.
            EngineHost.RunFrame();
            Assert.True(User("u-brom-0002").animator.GetBool("isInCombat"));
        }

        [Fact]
        public void Udp_authentication_succeeds_after_its_delay()
        {
            LogInAria();
            // Right after login, authentication has not finished, so the success that follows
            // shows a delay rather than an immediate answer.
            Assert.False(Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth);
            RunUntil(() => Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth, 10);
            Assert.Contains("Udp AuthSuccess ---> Connection Complete!!!", Log);
            Assert.False(Dratelin_Net_Udp_Authenticator._Script.isConnectionTimeOut);
        }

        [Fact]
        public void Udp_authentication_times_out_when_the_server_does_not_answer_and_stops_the_loading_screen()
        {
            // Pointing the UDP part at port 9 on loopback before login leaves every authentication
            // request unanswered.
            Dratelin_Net._Script.udpComponnet.Connect("127.0.0.1", 9);
            LogInAria();
            RunUntil(() => Dratelin_Net_Udp_Authenticator._Script.isConnectionTimeOut, 30);
            // Exactly three requests are sent before the timeout flag is raised.
            Assert.Equal(3, Log.Count(l => l == "Udp Auth request Send"));

            // Play is pressed anyway. Loading fails, and 600 frames later the client is still on
            // the loading scene without ever logging the inventory line that starts the data
            // chain.
            Find<Button>("Play").Press();
            RunUntil(() => Log.Any(l => l.StartsWith("Loading NeverRage GameWorld Failed")), 10);
            EngineHost.RunFrames(600);
            Assert.Equal(Scenes.Loading, EngineHost.ActiveScene);
            Assert.DoesNotContain("inventory received==>", Log);
        }

        [Fact]
        public void Update_check_installs_the_npc_quest_enables_play_and_the_data_is_saved_and_loaded_again()
        {
            LogInAria();
            var npcs = Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary;
            RunUntil(() => npcs.ContainsKey("Deva") && npcs["Deva"].IdentityData.Quests.Count == 1);
            Assert.Equal("The First Steps", npcs["Deva"].IdentityData.Quests[0].Title);
            // Quitting writes the saved data, as the log line shows. The prefs folder set in
            // Online stays the same for the restart below.
            Application.Quit();
            Assert.Contains("SAVED GAME DATA", Log);

            // Start resets the engine, so the NPC dictionary read next belongs to the new run.
            Start();
            LogInAria();
            npcs = Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary;
            // The title is checked as soon as login ends, while the task list is awaited
            // afterwards. The log line then shows the installer found Deva already present.
            Assert.Equal("The First Steps", npcs["Deva"].IdentityData.Quests[0].Title);
            RunUntil(() => npcs["Deva"].IdentityData.Quests[0].task.Count == 1);
            Assert.Contains(" Deva ALREADY EXISTS", Log);
            var keys = npcs["Deva"].IdentityData.Quests[0].task[0].keyCode_listener.taskActionKeys;
            // The task's key listener expects W, then A, in that order.
            Assert.Equal(new[] { "W", "A" }, keys.Select(k => k.keyToBePressed));
        }

        [Fact]
        public void An_update_of_two_npcs_gives_each_its_own_quest_and_the_installer_unsubscribes()
        {
            // A copy of the data file gains a second NPC, Kell, with its own quest and no tasks. A
            // separate server on its own port serves this copy, while the fixture's server keeps
            // running unused.
            JsonNode data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gamedata.json")));
            data["book"]["npcs"]["Kell"] = JsonNode.Parse("{\"_id\":\"1.2\",\"title\":\"The Well\",\"lore\":\"\",\"summary\":\"\",\"task\":[]}");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            File.WriteAllText(file, data.ToJsonString());
            var server = new GameServerHost(file, 0);
            server.Start();
            EngineHost.Reset();
            Scenes.Register("127.0.0.1", server.Port);
            // No frames run here; LogInAria's wait runs them.
            EngineHost.LoadFirstScene(Scenes.Login);
            LogInAria();
            var npcs = Launcher_Update_Manager._Script.gameWorld_Dictionaries.GameWorld_NPCEntities_Dictionary;
            RunUntil(() => npcs.Count == 2 && npcs.Values.All(n => n.IdentityData.Quests.Count == 1), 10);
            Assert.Equal("The First Steps", npcs["Deva"].IdentityData.Quests[0].Title);
            Assert.Equal("The Well", npcs["Kell"].IdentityData.Quests[0].Title);

            // Unsubscribed, the installer no longer takes a reply (this one would update Deva's quest).
            bool answered = false;
            // The |= keeps the flag set once any NPC_Data_Callback message arrives, whatever comes
            // later.
            Dratelin_Net._Script.tcpComponent.OnMelvoLorMessageReceived += (name, e) => answered |= name == "NPC_Data_Callback";
            Launcher_Update_Manager._Script.npc_Update_Installer.UnSubscribe();
            // The installer's request is started directly, after unsubscribing, with a made-up
            // update event naming Deva.
            Launcher_Update_Manager._Script.StartCoroutine(Launcher_Update_Manager._Script.npc_Update_Installer.Request_And_Install_NPC_Updates(new DratelinNetEvent_TCP("{\"data\":{\"update\":{\"NPC_IDs\":[\"Deva\"]}}}")));
            // The wait ends on either the reply or the installer's log line; only the log line
            // would mean the installer still handled the reply.
            RunUntil(() => answered || Log.Contains("UpdatingNPC Quest"), 5);
            Assert.DoesNotContain("UpdatingNPC Quest", Log);
            server.Stop();
            File.Delete(file);
        }

        [Fact]
        public void Loading_screen_fetches_the_document_chain_fades_fills_the_bar_and_loads_the_world()
        {
            LogInAria();
            RunUntil(() => Dratelin_Net_Udp_Authenticator._Script.isUDP_Auth);
            Find<Button>("Play").Press();
            // One frame lets the loading scene's objects exist before they are looked up.
            EngineHost.RunFrame();
            var splash = Find<Image>("Splash");
            var bar = Find<Slider>("ProgressBar");
            float brightest = 0, fullest = 0;
            // Each frame records the highest splash alpha and bar value seen so far, so both the
            // fade and the fill are shown to reach 1 before the world loads.
            RunUntil(() =>
            {
                if (EngineHost.ActiveScene == Scenes.World) return true;
                brightest = Mathf.Max(brightest, splash.canvasRenderer.GetAlpha());
                fullest = Mathf.Max(fullest, bar.value);
                return false;
            });
            Assert.Equal(1f, brightest);
            Assert.Equal(1f, fullest);
            string[] chain = { "inventory received==>", "soul_location received ==>", "Body_Location received ==>{x:10,y:0,z:5}",
                               "Character_Identity received ==>", "Character_AbilityScore received ==>", "Character_Body_Identity received ==>",
                               "Character_Body_Endurance received ==>", "Character_Body_Movement_Stat received ==>" };
            // Where keeps only these exact lines in logged order, so the equality checks both
            // their order and that each appears exactly once.
            Assert.Equal(chain, Log.Where(chain.Contains));
            // The inventory comes back as the comma-joined item IDs.
            Assert.Equal("ember,potion", LoginClient._Script._Entity.IdentityData.Inventory.ITEMSID_Array);
        }

        [Fact]
        public void User_spawns_at_the_body_location_and_quest_1_1_reaches_zone1_and_the_game_book()
        {
            LogInAria();
            PlayIntoWorld();
            Transform aria = EngineHost.Find("Aria").transform;
            // The body location (10, 0, 5) from the loading chain becomes the spawn position, with
            // a yaw of 90 checked to three decimal places.
            Assert.Equal(new Vector3(10, 0, 5), aria.position);
            Assert.Equal(90f, aria.eulerAngles.y, 3);
            Assert.True(User("u-aria-0001").isDeviceUser);

            // The NPC reports that it is ready within one game second of entering the world.
            RunUntil(() => Log.Contains("DevaReady to give quest"), 1);
        }

        [Fact]
        public void A_second_client_spawns_in_the_world_is_pooled_when_it_disconnects_and_comes_back_from_the_pool()
        {
            LogInAria();
            PlayIntoWorld();
            // A user object without one of the class components still completes its spawn.
            Object.Destroy(SpawnManager._Script.GameObjectsDataBaseTemplate.globalUserPrefab.GetComponent<Ranger_Class>());
            // This frame lets the removal take effect before the second client spawns from the
            // prefab.
            EngineHost.RunFrame();
            // OtherClient logs Brom in as a second connection to the same server.
            var brom = new OtherClient(Server.Port, "Brom", "brom@example.com", "shield456");
            RunUntil(() => EngineHost.Find("Brom") != null);
            GameObject bromObject = User("u-brom-0002").gameObject;
            // Brom spawns at his own stored position and as a remote user, not the device user.
            Assert.Equal(new Vector3(-4, 0, 8), bromObject.transform.position);
            Assert.False(User("u-brom-0002").isDeviceUser);
            Assert.True(User("u-brom-0002").isSpawn_Completed);

            // A remote user's camera gets no helpers and stays idle.
            var camera = Object.Instantiate(SpawnManager._Script.GameObjectsDataBaseTemplate.NetworkCamera, bromObject.transform).GetComponent<NetworkCamera>();
            camera.Set_Default_Values(User("u-brom-0002"));
            EngineHost.RunFrames(2);
            // The two frames after setting up the camera for a remote user must log no
            // NullReferenceException.
            Assert.DoesNotContain(Log, l => l.StartsWith("NullReferenceException"));

            // The server's snapshots move it.
            brom.Move(new Vector3(-4, 0, 9), new Vector3(-4, 0, 10), new Vector3(-4, 0, 11), new Vector3(-3, 0, 11));
            RunUntil(() => bromObject.transform.position == new Vector3(-3, 0, 11), 5);

            brom.Close();
            var users = GameWorld._Script.DataBase.GameWorld_UsersEntities_Dictionary;
            // Disconnecting deactivates the object and removes its entry, and the object goes to
            // the spawn pool instead of being destroyed.
            RunUntil(() => !bromObject.activeSelf && !users.ContainsKey("u-brom-0002"), 5);
            Assert.Contains(bromObject, SpawnManager._Script.GameObjectsDataBaseTemplate.globalUserPrefab_SpawnPool);

            brom = new OtherClient(Server.Port, "Brom", "brom@example.com", "shield456");
            RunUntil(() => users.ContainsKey("u-brom-0002"), 5);
            // The reconnect takes the same object back out of the pool, which is left empty.
            Assert.Same(bromObject, User("u-brom-0002").gameObject);
            Assert.True(bromObject.activeSelf && User("u-brom-0002").isConnected);
            Assert.Empty(SpawnManager._Script.GameObjectsDataBaseTemplate.globalUserPrefab_SpawnPool);
            brom.Close();
        }

        [Fact]
        public void Offline_the_user_spawns_at_the_spawn_point()
        {
            // The engine is reset and the scenes registered without loading, so the prefab can be
            // changed before the world scene spawns the offline user from it.
            EngineHost.Reset();
            Scenes.Register("127.0.0.1", Server.Port);
            Object.Destroy(Scenes.objectsDataBase.globalUserPrefab.GetComponent<Barbarian_Class>());
            EngineHost.RunFrame();
            EngineHost.LoadFirstScene(Scenes.World);
            EngineHost.RunFrames(2);
            Assert.DoesNotContain(Log, l => l.StartsWith("NullReferenceException"));
            Transform user = EngineHost.Find("Offline_Player").transform;
            // Offline, the user takes the spawn point's position (2, 0, 3) and yaw 45 instead of a
            // stored body location.
            Assert.Equal(new Vector3(2, 0, 3), user.position);
            Assert.Equal(45f, user.eulerAngles.y, 3);
        }
    }
}
