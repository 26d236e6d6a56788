// Does the Unity editor's part: builds the scenes, prefabs and assets the way the scene files
// would, with the project's own components on GameObjects and their inspector values set.
using System;
using System.Collections.Generic;
using IxvaVo;
using MelvoLor;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each scene in code. Register creates the shared assets once, then gives EngineHost a
    /// builder for each scene name, and that builder makes the scene's objects when it loads.
    /// </summary>
    public static class Scenes
    {
        public const string Login = "Login", Loading = "Loading", World = "World";

        /// <summary>
        /// These assets are made by Register and shared by the scene builders. Register fills them
        /// all before it registers any scene, so they are set by the time a builder runs.
        /// </summary>
        public static GameWorld_Dictionaries gameWorldDictionaries;
        public static GameWorldObjectsDataBase objectsDataBase;
        public static GameClassTemplate barbarianClass;
        public static SpellDataBase_Template spellDataBase;
        public static keyBinding keyBinding;

        // Registers the three scenes; the network points at address:port.
        public static void Register(string address, int port)
        {
            gameWorldDictionaries = Asset<GameWorld_Dictionaries>("GameWorld_Dictionaries");
            gameWorldDictionaries.Current_Update_Version = "0.1";
            spellDataBase = Asset<SpellDataBase_Template>("SpellDataBase");
            spellDataBase.EmberSprite = Asset<Sprite>("EmberSprite");
            keyBinding = Asset<keyBinding>("keyBinding");
            keyBinding.JumpKick_KeyCode = KeyCode.J;
            barbarianClass = Asset<GameClassTemplate>("Barbarian");
            barbarianClass.className = GameClassName.Barbarian;
            // Fills 27 placeholder slots named Ability 0 to Ability 26, each with its own sprite,
            // so indices 0, 1 and 26 exist for the replacements below.
            for (int i = 0; i < 27; i++)
            {
                barbarianClass.Abilities.Add(new Ability_Slot { name = "Ability " + i, abilityPower_sprite = Asset<Sprite>("AbilitySprite" + i) });
            }
            // Only slots 0, 1 and 26 get a real name and an activation key: Rage on Alpha1,
            // Unarmored Defense on Alpha2 and Sprint on Z.
            barbarianClass.Abilities[0] = Slot("Rage", KeyCode.Alpha1);
            barbarianClass.Abilities[1] = Slot("Unarmored Defense", KeyCode.Alpha2);
            barbarianClass.Abilities[26] = Slot("Sprint", KeyCode.Z);
            objectsDataBase = Asset<GameWorldObjectsDataBase>("GameWorldSpawnableObjectsDataBase");
            // Prefabs are passed as builder methods. UserPrefab reads barbarianClass, which is
            // already set above.
            objectsDataBase.globalUserPrefab = EngineHost.Prefab(UserPrefab);
            objectsDataBase.NetworkCamera = EngineHost.Prefab(NetworkCameraPrefab);

            // The lambda captures address and port, so each time the login scene loads it points
            // the network at the same server.
            EngineHost.RegisterScene(Login, () => BuildLogin(address, port));
            EngineHost.RegisterScene(Loading, BuildLoading);
            EngineHost.RegisterScene(World, BuildWorld);
        }

        /// <summary>
        /// ScriptableObject types go through CreateInstance, and any other type through its
        /// parameterless constructor. Either way the asset gets the given name, so two calls with
        /// the same name still give two separate objects.
        /// </summary>
        static T Asset<T>(string name) where T : UnityEngine.Object
        {
            T asset = typeof(ScriptableObject).IsAssignableFrom(typeof(T)) ? (T)(UnityEngine.Object)ScriptableObject.CreateInstance(typeof(T)) : (T)Activator.CreateInstance(typeof(T));
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// A slot with a key. Its sprite is named after the slot, such as RageSprite for Rage.
        /// </summary>
        static Ability_Slot Slot(string name, KeyCode key) =>
            new Ability_Slot { name = name, Activation_KeyCode = key, abilityPower_sprite = Asset<Sprite>(name + "Sprite") };

        /// <summary>
        /// position is local to parent, or a world position when parent is null. The default is the
        /// origin.
        /// </summary>
        static GameObject Make(string name, Transform parent = null, Vector3 position = default)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            return go;
        }

        /// <summary>
        /// Each UI element gets its own GameObject with a RectTransform, parented without keeping
        /// its world position.
        /// </summary>
        static T Ui<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// The button gets a child Text named name plus Label whose text is the name, so show
        /// LoginLabel reports the text Login.
        /// </summary>
        static Button UiButton(string name, Transform parent, UnityAction onClick)
        {
            Button button = Ui<Button>(name, parent);
            Ui<Text>(name + "Label", button.transform).text = name;
            button.onClick.AddListener(onClick);
            return button;
        }

        static void BuildLogin(string address, int port)
        {
            var net = Make("Dratelin_Net").AddComponent<Dratelin_Net>();
            net.serverList.REGIONAL_Address_And_Port.localAddress = address;
            net.serverList.REGIONAL_Address_And_Port.Default_Port = port;
            net.gameObject.AddComponent<Dratelin_Net_Udp_Authenticator>();

            // A null parent makes the canvas a root object.
            Transform canvas = Ui<Canvas>("LoginCanvas", null).transform;
            var name = Ui<InputField>("UserName", canvas);
            var email = Ui<InputField>("Email", canvas);
            // The email and password fields differ only in content type, which show prints as
            // content.
            email.contentType = InputField.ContentType.EmailAddress;
            var password = Ui<InputField>("Password", canvas);
            password.contentType = InputField.ContentType.Password;

            GameObject loginObject = Make("LoginClient");
            var login = loginObject.AddComponent<LoginClient>();
            // The LoginClient's entity sits on the same object, with mouse sensitivity 2 on both
            // axes.
            login._Entity = loginObject.AddComponent<Entity>();
            login._Entity.IdentityData.Preferences._Mouse_Input_Preferences.MOUSE_X_Y_SENSITIVITY = new Vector2(2, 2);
            login.login_Cache = loginObject.AddComponent<Login_Cache>();
            // The same name and email fields go to both Login_Cache and LoginClient, so cached
            // values filled in at start are what the login button sends.
            login.login_Cache.playerNameInputField = name;
            login.login_Cache.playerEmailInputField = email;
            login.loginUserName_InputField = name;
            login.loginUserEmail_InputField = email;
            login.loginUserPassword_InputField = password;
            login.loginErrorAlert = Ui<Text>("Alert", canvas);
            // Play loads the scene registered as Loading.
            login.loadingSceneName = Loading;
            UiButton("Login", canvas, login.OnClick_Login);
            // Only the Play button is kept, since LoginClient switches its interactable state.
            login.PlayButton_ = UiButton("Play", canvas, login.OnClick_Play);

            var show = Make("ShowPassword").AddComponent<ShowPasswordInputFieldContent>();
            show.passwordInputField = password;
            UiButton("ShowPasswordButton", canvas, show.OnClick_showPassword);

            // The update manager shares gameWorldDictionaries, whose version Register set to 0.1.
            Make("Launcher_Update_Manager").AddComponent<Launcher_Update_Manager>().gameWorld_Dictionaries = gameWorldDictionaries;
            Make("Terms").AddComponent<Terms>().UserTerms = Ui<Text>("TermsText", canvas);
        }

        static void BuildLoading()
        {
            Transform canvas = Ui<Canvas>("LoadingCanvas", null).transform;
            var loader = Make("GameLoader").AddComponent<GameLoader>();
            loader.splashImage = Ui<Image>("Splash", canvas);
            loader.loadingProgressBar = Ui<Slider>("ProgressBar", canvas);
            // The loader is told to load World, which Register registered.
            loader.loadLevel = World;
        }

        /// <summary>
        /// The user prefab has movement, the three class components with only Barbarian given data,
        /// an animated model, and child points at fixed local offsets.
        /// </summary>
        static GameObject UserPrefab()
        {
            var user = new GameObject("GlobalUser");
            user.AddComponent<GlobalUser>();
            // Reads an Entity right after GlobalUser is added. Nothing else here adds one, so this
            // line expects it to be present.
            user.GetComponent<Entity>().IdentityData.Preferences._Mouse_Input_Preferences.MOUSE_X_Y_SENSITIVITY = new Vector2(2, 2);
            user.AddComponent<CharacterController>();
            user.AddComponent<Barbarian_Class>().BARBARIAN_CLASS_DATA = barbarianClass;
            user.AddComponent<Fighter_Class>();
            user.AddComponent<Ranger_Class>();
            GameObject model = Make("Model", user.transform);
            model.AddComponent<Animator>();
            model.AddComponent<HashIDs>();
            Make("LeftToes", model.transform);
            // Offsets are local to the user: Aim sits 1.4 up and the camera look target 1.5 up,
            // the shadow parameter 1 back along z, and the mini health canvas 2 up.
            Make("Aim", user.transform, new Vector3(0, 1.4f, 0)).AddComponent<Aim>();
            Make("cameraLookTarget", user.transform, new Vector3(0, 1.5f, 0));
            Make("ShadowPlayParameter", user.transform, new Vector3(0, 0, -1)).AddComponent<Entity_GamePlay_Parameter>();
            Make("MiniHealthCanvas", user.transform, new Vector3(0, 2, 0)).AddComponent<MiniHealthCanvas>();
            return user;
        }

        static GameObject NetworkCameraPrefab()
        {
            // The camera rig: the view sits 4 units back on local z and is tagged MainCamera.
            var rig = new GameObject("NetworkCamera");
            rig.AddComponent<NetworkCamera>();
            GameObject view = Make("CameraView", rig.transform, new Vector3(0, 0, -4));
            view.tag = "MainCamera";
            view.AddComponent<Camera>().enabled = false;
            view.AddComponent<User_CharacterController_Camera_View_Collider>();
            return rig;
        }

        /// <summary>
        /// Panels start inactive, so show reports active False until the UI opens one.
        /// </summary>
        static GameObject Panel(string name, Transform canvas)
        {
            var panel = new GameObject(name, typeof(RectTransform));
            panel.transform.SetParent(canvas, false);
            panel.SetActive(false);
            return panel;
        }

        /// <summary>
        /// The world scene: managers wired to the shared assets, a spawn point, a trigger chest, a
        /// patrolling AI and the UI.
        /// </summary>
        static void BuildWorld()
        {
            Make("GameWorld").AddComponent<GameWorld>().DataBase = gameWorldDictionaries;
            Make("SpawnManager").AddComponent<SpawnManager>().GameObjectsDataBaseTemplate = objectsDataBase;
            var spawner = Make("User_Spawner_Handler").AddComponent<User_Spawner_Handler>();
            // The spawn point is at (2, 0, 3), turned 45 degrees about y.
            spawner.spawnPoint = Make("SpawnPoint", null, new Vector3(2, 0, 3)).transform;
            spawner.spawnPoint.eulerAngles = new Vector3(0, 45, 0);
            Make("Network_Container_Spawner").AddComponent<Network_Container_Spawner>();
            Make("Zone1Manager").AddComponent<Zone1Manager>();
            Make("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
            Make("MouseCursor").AddComponent<MouseCursor>();
            var keys = Make("KeyBindingManager").AddComponent<keyBinding_inputManager>();
            keys.keyBinding = keyBinding;

            // The loot chest: its trigger, the chest with its animator, and the ember inside.
            GameObject chestTrigger = Make("LootChest", null, new Vector3(0, 0, 10));
            var box = chestTrigger.AddComponent<BoxCollider>();
            box.isTrigger = true;
            // The trigger box is centered on its object at (0, 0, 10), so it covers x from -3 to
            // 3, y from -2 to 2 and z from 7 to 13.
            box.size = new Vector3(6, 4, 6);
            var loot = chestTrigger.AddComponent<LootChestAnimationTrigger>();
            loot.chestObject = Make("Chest", chestTrigger.transform);
            loot.chestObject.AddComponent<Animator>();
            // The Ember is a child of the trigger object, not of the Chest.
            Make("Ember", chestTrigger.transform).AddComponent<EmberMissile>();

            // The AI and the nodes it patrols.
            var nodes = Make("NodeContainer").AddComponent<NodeContainer>();
            // There are two patrol nodes, at (-5, 0, -5) and (5, 0, -5). The AI starts at (-5, 0,
            // 0) with Patrol set.
            nodes.Nodes = new[] { Make("Node1", null, new Vector3(-5, 0, -5)), Make("Node2", null, new Vector3(5, 0, -5)) };
            GameObject ai = Make("Ai", null, new Vector3(-5, 0, 0));
            ai.AddComponent<Ai>();
            var aiEntity = ai.AddComponent<AiEntity>();
            aiEntity.DataBase.Patrol = true;
            Make("AiModel", ai.transform).AddComponent<Animator>();

            // The UI: the canvas with the manager, its panels and the settings widgets.
            var canvas = Ui<Canvas>("Canvas", null);
            // UiManager and Text_AutoTyper sit on the canvas object itself.
            var ui = canvas.gameObject.AddComponent<UiManager>();
            canvas.gameObject.AddComponent<Text_AutoTyper>();
            ui.canvas = canvas;
            ui._Main_Menu_Panel.MainMenuPanel = Panel("MainMenuPanel", canvas.transform);
            // The Quit and Settings buttons call the UiManager's own methods.
            UiButton("QuitButton", ui._Main_Menu_Panel.MainMenuPanel.transform, ui.Quit_Application);
            UiButton("SettingsButton", ui._Main_Menu_Panel.MainMenuPanel.transform, ui.Open_Settings_Menu);
            ui._Character_Inspector_Menu_Ui_Panel.CharacterInspectorMenuPanel = Panel("CharacterInspectorPanel", canvas.transform);
            ui._Feat_Menu_Panel.FeatMenuPanel = Panel("FeatPanel", canvas.transform);
            ui._DungeonMaster_Menu_Ui_Panel.DungeonMasterMenuPanel = Panel("DungeonMasterPanel", canvas.transform);

            GameObject abilities = Panel("AbilitiesPanel", canvas.transform);
            ui._Abilities_Menu_Ui_Panel.AbilitiesMenuPanel = abilities;
            // The abilities panel gets three slots with only an image each. The 27 class abilities
            // are a separate list.
            ui._Abilities_Menu_Ui_Panel.slots = new List<Ability_Slot>();
            for (int i = 0; i < 3; i++)
            {
                ui._Abilities_Menu_Ui_Panel.slots.Add(new Ability_Slot { abilityPower_imagee = Ui<Image>("AbilitySlot" + i, abilities.transform) });
            }

            GameObject inventory = Panel("InventoryPanel", canvas.transform);
            ui._Inventory_Ui_Panel.InventoryPanel = inventory;
            // An array of four, filled in the loop so no entry stays null.
            ui._Inventory_Ui_Panel.inventorySlot = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                ui._Inventory_Ui_Panel.inventorySlot[i] = Ui<Image>("InventorySlot" + i, inventory.transform).gameObject;
            }
            ui._Inventory_Ui_Panel.DataBaseInstance = spellDataBase;
            // The inventory panel is given the same LootChestAnimationTrigger made for the chest
            // above.
            ui._Inventory_Ui_Panel.loot = loot;

            GameObject dialogue = Panel("DialoguePanel", canvas.transform);
            ui._Dialogue_Ui_Panel_Struct.DialoguePanel = dialogue;
            ui._Dialogue_Ui_Panel_Struct.dialogueText = Ui<Text>("DialogueText", dialogue.transform);
            var container = Make("DialoguePanel_Container").AddComponent<DialoguePanel_GameObjectContainer>();
            // The dialogue panel is shared by UiManager and DialoguePanel_GameObjectContainer, and
            // the space-bar text is a child of it.
            container.DialoguePanel_1 = dialogue;
            container.DialoguePanel_1_SpaceBarText = Ui<Text>("SpaceBarText", dialogue.transform);

            GameObject settings = Panel("SettingsPanel", canvas.transform);
            ui._Settings_Menu_Panel.SettingMenuPanel = settings;
            ui._Settings_Menu_Panel.fullscreenToggle = Ui<Toggle>("Fullscreen", settings.transform);
            // The Resolution dropdown starts with no options.
            ui._Settings_Menu_Panel.resolutionDropdown = Ui<TMP_Dropdown>("Resolution", settings.transform);
            // Option order sets the index the dropdown command selects: dropdown TextureQuality 1
            // picks Half, and dropdown VSync 2 picks Every Second V Blank.
            ui._Settings_Menu_Panel.textureQualityDropdown = Dropdown("TextureQuality", settings.transform, "Full", "Half", "Quarter", "Eighth");
            ui._Settings_Menu_Panel.antialiasingDropdown = Dropdown("AntiAliasing", settings.transform, "None", "2x", "4x", "8x");
            ui._Settings_Menu_Panel.vSyncDropdown = Dropdown("VSync", settings.transform, "Off", "Every V Blank", "Every Second V Blank");
            ui._Settings_Menu_Panel.musicVolumeSlider = Ui<Slider>("MusicVolume", settings.transform);
            ui._Settings_Menu_Panel.MusicSource = Make("Music").AddComponent<AudioSource>();
        }

        /// <summary>
        /// Options are appended in the order given, after any the new dropdown already has.
        /// </summary>
        static TMP_Dropdown Dropdown(string name, Transform parent, params string[] options)
        {
            TMP_Dropdown dropdown = Ui<TMP_Dropdown>(name, parent);
            foreach (string option in options) dropdown.options.Add(new TMP_Dropdown.OptionData(option));
            return dropdown;
        }
    }
}
