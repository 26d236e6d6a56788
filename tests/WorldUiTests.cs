/*
 * Covers the world UI and gameplay helpers of an offline session. Each test starts a fresh offline
 * user and takes the UiManager singleton. It then drives menus, settings, the loot chest,
 * dialogue, health bars, key bindings, AI and tasks by simulated input or direct calls. Scene
 * objects are looked up by name through EngineHost.Find.
 */
using IxvaVo;
using IxvaVo.GameContent;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    public class WorldUiTests : Frames
    {
        readonly GlobalUser user;
        readonly UiManager ui;

        public WorldUiTests()
        {
            user = StartOffline();
            ui = UiManager._Script;
        }

        /// <summary>
        /// activeSelf reads the object's own flag, so a panel counts as open even if a parent is
        /// inactive.
        /// </summary>
        static bool Active(string name) => EngineHost.Find(name).activeSelf;

        [Fact]
        public void Menus_open_by_key_close_stacked_or_by_a_click_away_show_the_cursor_drag_and_quit()
        {
            // Escape opens the main menu and shows the cursor. C, I, [, O and ] then open five
            // more panels, which must all be open together.
            Hold(KeyCode.Escape, 1);
            Assert.True(Active("MainMenuPanel"));
            Assert.True(Cursor.visible);
            Hold(KeyCode.C, 1);
            Hold(KeyCode.I, 1);
            Hold(KeyCode.LeftBracket, 1);
            Hold(KeyCode.O, 1);
            Hold(KeyCode.RightBracket, 1);
            Assert.True(Active("CharacterInspectorPanel") && Active("InventoryPanel") && Active("FeatPanel") && Active("DungeonMasterPanel") && Active("AbilitiesPanel"));
            // Ability slots show the barbarian ability sprites by matching index.
            Assert.Same(Example.Scenes.barbarianClass.Abilities[0].abilityPower_sprite, EngineHost.Find("AbilitySlot0").GetComponent<Image>().sprite);
            Assert.Same(Example.Scenes.barbarianClass.Abilities[2].abilityPower_sprite, EngineHost.Find("AbilitySlot2").GetComponent<Image>().sprite);

            // A second Escape must close AbilitiesPanel alone and leave DungeonMasterPanel open.
            Hold(KeyCode.Escape, 1);
            Assert.False(Active("AbilitiesPanel"));
            Assert.True(Active("DungeonMasterPanel"));

            // Dragging places the inventory panel at the pointer position (100, 50).
            ui.Drag_Inventory_Menu(new PointerEventData(EventSystem.current) { position = new Vector2(100, 50) });
            Near(new Vector3(100, 50, 0), EngineHost.Find("InventoryPanel").transform.position);

            // With the pointer over UI, a left click keeps the panels open and the Settings button
            // opens SettingsPanel. The same click off UI closes every panel, hides the cursor and
            // confines it.
            EngineHost.PointerOverUI = true;
            Hold(KeyCode.Mouse0, 1);
            Assert.True(Active("InventoryPanel"));
            EngineHost.Find("SettingsButton").GetComponent<Button>().Press();
            Assert.True(Active("SettingsPanel"));
            EngineHost.PointerOverUI = false;
            Hold(KeyCode.Mouse0, 1);
            Assert.False(Active("MainMenuPanel") || Active("CharacterInspectorPanel") || Active("InventoryPanel") || Active("FeatPanel") || Active("DungeonMasterPanel") || Active("SettingsPanel"));
            Assert.False(Cursor.visible);
            Assert.Equal(CursorLockMode.Confined, Cursor.lockState);

            ui.Quit_Application();
            Assert.True(EngineHost.Quitting);
        }

        [Fact]
        public void A_singleton_enabled_again_stays_and_a_second_one_is_destroyed_instead()
        {
            // Each existing singleton is disabled and re-enabled, and it must survive its enable
            // logic running again. A second instance of six of the types is then made. After one
            // frame every second one must compare equal to null, which Unity's overloaded == does
            // for destroyed objects.
            Behaviour[] firsts = { ui, Text_AutoTyper._Script, DialoguePanel_GameObjectContainer._Script, NodeContainer._Script, LootChestAnimationTrigger._Script,
                                   Make<AiAgroManager>("Agro"), Make<Zone1_Intro_DialogueTemplate>("Zone1Dialogue"), keyBinding_inputManager.instance, Network_Container_Spawner._Script };
            foreach (Behaviour first in firsts) { first.gameObject.SetActive(false); first.gameObject.SetActive(true); }
            Component[] seconds = { Make<Text_AutoTyper>("Typer2"), Make<DialoguePanel_GameObjectContainer>("Container2"), Make<NodeContainer>("Nodes2"),
                                    Make<LootChestAnimationTrigger>("Chest2", l => l.chestObject = l.gameObject), Make<AiAgroManager>("Agro2"), Make<Zone1_Intro_DialogueTemplate>("Zone1Dialogue2") };
            EngineHost.RunFrame();
            Assert.All(firsts, first => Assert.True(first != null && first.enabled, first.name));
            Assert.All(seconds, second => Assert.True(second == null, second.name));
            Behaviour[] singletons = { UiManager._Script, Text_AutoTyper._Script, DialoguePanel_GameObjectContainer._Script, NodeContainer._Script,
                                       LootChestAnimationTrigger._Script, AiAgroManager.ManagerScript, Zone1_Intro_DialogueTemplate._Script, keyBinding_inputManager.instance, Network_Container_Spawner._Script };
            // Assert.Equal compares the arrays element by element, so the statics must point to
            // exactly the first instances, in the same order.
            Assert.Equal(firsts, singletons);
        }

        [Fact]
        public void Settings_apply_and_are_kept_in_game_settings()
        {
            var panel = ui._Settings_Menu_Panel;
            // The dropdown has one option per screen resolution, and option 0 reads 1280 x 720 @
            // 60Hz.
            Assert.Equal(Screen.resolutions.Length, panel.resolutionDropdown.options.Count);
            Assert.Equal("1280 x 720 @ 60Hz", panel.resolutionDropdown.options[0].text);
            // Setting an unchanged value raises no change event. Going through 1 first makes the
            // handler run for 0, and the toggle is set true then false for the same reason.
            panel.resolutionDropdown.value = 1;
            panel.resolutionDropdown.value = 0;
            Assert.Equal(1280, Screen.width);

            panel.fullscreenToggle.isOn = true;
            panel.fullscreenToggle.isOn = false;
            Assert.False(Screen.fullScreen);
            panel.textureQualityDropdown.value = 2;
            panel.antialiasingDropdown.value = 3;
            panel.vSyncDropdown.value = 1;
            panel.musicVolumeSlider.value = 0.3f;
            // Texture index 2 gives masterTextureLimit 2, antialiasing index 3 gives 8 samples,
            // and vSync index 1 gives count 1. The same values, with the music volume, are kept in
            // gameSettings.
            Assert.Equal(2, QualitySettings.masterTextureLimit);
            Assert.Equal(8, QualitySettings.antiAliasing);
            Assert.Equal(1, QualitySettings.vSyncCount);
            Assert.Equal(0.3f, panel.MusicSource.volume);
            var kept = panel.gameSettings;
            Assert.True(!kept.fullscreen && kept.textureQuality == 2 && kept.antialiasing == 8 && kept.vSync == 1 && kept.musicVolume == 0.3f);
        }

        [Fact]
        public void Loot_chest_opens_in_range_gives_its_ember_once_to_the_inventory_and_closes_on_leaving()
        {
            Animator chest = EngineHost.Find("Chest").GetComponent<Animator>();
            // F out of range must not open the chest. Sprinting until z passes 8.5 and settling 10
            // frames brings the user in range.
            Hold(KeyCode.F, 1);
            Assert.False(chest.GetBool("Open"));

            Input.SetKey(KeyCode.LeftShift, true);
            Input.SetKey(KeyCode.W, true);
            RunUntil(() => user.transform.position.z > 8.5f, 10);
            Input.SetKey(KeyCode.W, false);
            Input.SetKey(KeyCode.LeftShift, false);
            EngineHost.RunFrames(10);
            Hold(KeyCode.F, 1);
            Assert.True(chest.GetBool("Open"));

            // E takes the ember only once: the ember is hidden and its sprite fills slot 0, and a
            // second E leaves slot 1 empty.
            Hold(KeyCode.E, 1);
            Assert.False(EngineHost.Find("Ember").activeSelf);
            Assert.Same(Example.Scenes.spellDataBase.EmberSprite, EngineHost.Find("InventorySlot0").GetComponent<Image>().sprite);
            Hold(KeyCode.E, 1);
            Assert.Null(EngineHost.Find("InventorySlot1").GetComponent<Image>().sprite);

            // Running away must close the chest by itself, and by then the user is past z 13.
            Input.SetKey(KeyCode.LeftShift, true);
            Input.SetKey(KeyCode.W, true);
            RunUntil(() => !chest.GetBool("Open"), 10);
            Assert.True(user.transform.position.z > 13);
        }

        [Fact]
        public void Dialogue_panel_opens_and_the_auto_typer_types_one_line_at_a_time_with_colour_tags()
        {
            ui._Dialogue_Ui_Panel_Struct.onClick_OpenTab();
            Assert.True(Active("DialoguePanel"));
            Text text = ui._Dialogue_Ui_Panel_Struct.dialogueText;
            Assert.Equal("DialogueText", text.name);

            var typer = Text_AutoTyper._Script;
            // The first letter is written at once, before any frame runs, and a second call while
            // typing is ignored. The <cr>…</c> shorthand ends up as a red rich-text colour tag.
            typer.TypeOutLetters(text, "Hi <cr>Deva</c>", 0.05f);
            Assert.Equal("H", text.text);
            typer.TypeOutLetters(text, "ignored", 0.05f);
            RunUntil(() => !typer.isTyping, 5);
            Assert.Equal("Hi <color=red>Deva</color>", text.text);

            // One increase leaves typingSpeed at 0.75. stop_Typing freezes the text where it is,
            // here Ne after four frames, and clears isTyping.
            typer.increase_TypingSpeed();
            Assert.Equal(0.75f, typer.typingSpeed, 3);
            text.text = "";
            typer.TypeOutLetters(text, "Next", 0.05f);
            EngineHost.RunFrames(4);
            typer.stop_Typing();
            EngineHost.RunFrames(30);
            Assert.Equal("Ne", text.text);
            Assert.False(typer.isTyping);

            // The escape button and the container's enable and disable methods all toggle the same
            // DialoguePanel object.
            ui._Dialogue_Ui_Panel_Struct.onClick_Escape_Button();
            Assert.False(Active("DialoguePanel"));
            DialoguePanel_GameObjectContainer._Script.Enable_DialoguePanel_1();
            Assert.True(Active("DialoguePanel"));
            DialoguePanel_GameObjectContainer._Script.Disable_DialoguePanel_1();
            Assert.False(Active("DialoguePanel"));
        }

        [Fact]
        public void Health_bar_takes_damage_turns_red_at_60_shows_and_hides_and_the_mini_canvas_faces_the_camera()
        {
            var slider = Make<Slider>("HealthSlider", s => { s.maxValue = 100; s.value = 100; s.fillRect = new GameObject("Fill", typeof(RectTransform)).AddComponent<Image>().transform as RectTransform; });
            var health = new HealthCanvas { HealthBar_UiPanel = slider.gameObject, Health_Slider = slider };
            Image fill = slider.fillRect.GetComponent<Image>();
            // 100 - 30 = 70 keeps the fill white; 10 more damage gives 60, where the fill turns
            // red.
            health.TakeDamage(30);
            Assert.Equal(70f, slider.value);
            Assert.Equal(Color.white, fill.color);
            health.TakeDamage(10);
            Assert.Equal(Color.red, fill.color);
            health.HideHealthUi();
            Assert.False(slider.gameObject.activeSelf);
            health.ShowHealthUi();
            Assert.True(slider.gameObject.activeSelf);

            // After the camera turns, the mini health canvas must face it, with its forward equal
            // to the camera's backward vector.
            Input.SetMouseDelta(new Vector2(30, 0));
            EngineHost.RunFrames(2);
            Input.SetMouseDelta(Vector2.zero);
            EngineHost.RunFrames(2);
            Transform mini = user.GetComponentInChildren<MiniHealthCanvas>().transform;
            Near(-Camera.main.transform.forward, mini.forward);
        }

        [Fact]
        public void Jump_kick_key_prints_and_rebinds_to_r_only()
        {
            // J logs the message. Rebinding to T is refused and J stays bound, while rebinding to
            // R is accepted.
            Hold(KeyCode.J, 1);
            Assert.Contains(" Activated the key to JumpKickSomeone", Log);
            keyBinding_inputManager.instance.UI_Options_Menu_Change_JumpKickSomeone_KeyBind_To_KeyCode("T");
            Assert.Equal(KeyCode.J, keyBinding_inputManager.instance.keyBinding.JumpKick_KeyCode);
            keyBinding_inputManager.instance.UI_Options_Menu_Change_JumpKickSomeone_KeyBind_To_KeyCode("R");
            // The log is cleared so the empty check sees only the J press after the rebind.
            Log.Clear();
            Hold(KeyCode.J, 1);
            Assert.Empty(Log);
            Hold(KeyCode.R, 1);
            Assert.Contains(" Activated the key to JumpKickSomeone", Log);
        }

        [Fact]
        public void Ai_patrols_to_a_node_its_path_finder_sets_destinations_and_its_id_and_name_keep_both_copies()
        {
            GameObject ai = EngineHost.Find("Ai");
            Animator anim = ai.GetComponentInChildren<Animator>();
            // The AI starts out patrolling. Placed on Node1, it stops patrolling within one frame
            // and logs the collision.
            Assert.True(anim.GetBool("isPatroling"));
            ai.transform.position = EngineHost.Find("Node1").transform.position;
            EngineHost.RunFrame();
            Assert.False(anim.GetBool("isPatroling"));
            Assert.Contains("CollidedNode1", Log);

            var finder = ai.GetComponent<AiPathFinder>();
            // Patrol sets the nav destination to the node's position, (5, 0, -5) for Node2, and
            // Chase sets it to the user's position.
            finder.Patrol(EngineHost.Find("Node2").transform);
            Near(new Vector3(5, 0, -5), finder.navAgent.destination);
            finder.Chase(user.transform);
            Near(user.transform.position, finder.navAgent.destination);

            var entity = ai.GetComponent<AiEntity>();
            // Each setter writes both the entity's own value and its DataBase copy.
            entity.setAi_ID("ai-7");
            entity.setAi_Name("Hound");
            Assert.True(entity.Ai_ID == "ai-7" && entity.DataBase.id == "ai-7" && entity.Ai_Name == "Hound" && entity.DataBase.name == "Hound");
        }

        [Fact]
        public void Task_key_listener_completes_when_every_key_is_pressed_and_resets()
        {
            // Each key is marked done once. Repeating W or pressing the unlisted X keeps the task
            // incomplete, and only the press that finishes the last key returns task_completed. A
            // further A afterwards reports incomplete, and the reset sets every isDone back to 0.
            var listener = new Task_KeyCode_Listener { taskActionKeys = new[] { new TaskActionKey { keyToBePressed = "W" }, new TaskActionKey { keyToBePressed = "A" } } };
            Assert.Equal("task_incomplete", listener.KeyCheck("W"));
            Assert.Equal("task_incomplete", listener.KeyCheck("W"));
            Assert.Equal("task_incomplete", listener.KeyCheck("X"));
            Assert.Equal("task_completed", listener.KeyCheck("A"));
            Assert.Equal("task_incomplete", listener.KeyCheck("A"));
            listener.Reset_Keys_Completion_Status_InArray();
            Assert.All(listener.taskActionKeys, k => Assert.Equal(0, k.isDone));
        }
    }
}
