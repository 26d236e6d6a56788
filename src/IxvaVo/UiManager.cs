/*
 * Drives the in-game menus and the mouse cursor from keyboard and mouse input every frame. Update
 * calls Handle_Ui_User_KeyBoard_Input, which toggles panels by key and records each open menu's
 * name in ActiveUiElement, a list kept in opening order. Escape closes the most recently opened
 * menu. Cursor visibility and lock follow that list: the cursor is shown while any menu is open,
 * and hidden and locked or confined when none is. Start sets the cursor mode and wires the
 * settings panel's controls once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Events;
using TMPro;
using MelvoLor;
using MelvoLor.Utility;

namespace IxvaVo
{
    public class UiManager : MonoBehaviour
    {
        public static UiManager _Script;
        /// <summary>
        /// Set in Start when a LoginClient exists; it selects Locked over Confined when hiding the
        /// cursor and lets showing the cursor unlock it.
        /// </summary>
        private bool isInBuildMode = false;

        [SerializeField]
        public Canvas canvas;

        public Main_Menu_Panel _Main_Menu_Panel;
        public Character_Inspector_Menu_Ui_Panel _Character_Inspector_Menu_Ui_Panel;
        public Feat_Menu_Ui_Panel _Feat_Menu_Panel;
        public Abilities_Menu_Ui_Panel _Abilities_Menu_Ui_Panel;
        public Inventory_Ui_Panel _Inventory_Ui_Panel;
        public DungeonMaster_Menu_Ui_Panel _DungeonMaster_Menu_Ui_Panel;
        public Dialogue_Ui_Panel _Dialogue_Ui_Panel_Struct;
        public Settings_Menu_Panel _Settings_Menu_Panel;
        [ReadOnly_Utility]
        public Text_AutoTyper _AutoTyper;
        public HealthCanvas _HealthCanvas;

        /// <summary>
        /// Menu names are turned into strings with nameof and stored in ActiveUiElement, so the
        /// stored strings and the switch cases stay in step with these members.
        /// </summary>
        public enum MenuNames
        {
            MainMenu,
            Character_Inspector_Menu,
            Feat_Menu,
            Abilities_Menu,
            Inventory_Menu,
            DungeonMaster_Menu,
            Settings,
        }

        /// <summary>
        /// Names of the open menus in the order they were opened; the Contains check before each
        /// Add keeps every name in the list at most once.
        /// </summary>
        List<string> ActiveUiElement = new List<string>();

        /// <summary>
        /// True while the cursor is treated as hidden; ShowMouseCursor acts only when it is true,
        /// so showing takes effect once per hide.
        /// </summary>
        private bool lockMouseCursor;

        private void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                // Only this component is destroyed for a duplicate, and the cursor flag below is
                // still set on it.
                Destroy(this);
            }

            lockMouseCursor = true;
        }

        // Start is called before the first frame update
        void Start()
        {
            // Falls back to a Text_AutoTyper on the same GameObject when none is assigned.
            if (_AutoTyper == null) { _AutoTyper = GetComponent<Text_AutoTyper>(); }

            // Checked only once here, so a LoginClient created later does not switch the cursor
            // mode.
            if (LoginClient._Script != null && !isInBuildMode) { isInBuildMode = true; }

            // Starts with the cursor hidden, then adds the settings listeners and options; running
            // the settings setup a second time would add them twice.
            HideMouseCurser();
            Set_Settings_Menu_Default_MonoBehaviours();
            _Inventory_Ui_Panel.onUiManagerStart(this);
        }

        // Update is called once per frame
        void Update()
        {
            Handle_Ui_User_KeyBoard_Input();
        }

        /// <summary>
        /// Runs once per frame from Update, and the order matters: the outside-click check and the
        /// cursor sync run before the key toggles. When Escape closes a menu the method returns
        /// early, so any other key pressed in that same frame is ignored.
        /// </summary>
        public void Handle_Ui_User_KeyBoard_Input()
        {
            // Releasing the left button while a menu is open and the pointer is over no UI element
            // closes every panel and empties the list.
            if (EventSystem.current.IsPointerOverGameObject() == false &&
                ActiveUiElement.Count > 0 &&
                Input.GetMouseButtonUp(0))
            {
                HideMouseCurser();
                Diable_All_Menu();
                ActiveUiElement.Clear();
            }

            // With a menu open and the cursor hidden, the cursor is shown; with no menu open, it
            // is hidden again every frame.
            if (ActiveUiElement.Count > 0 && Cursor.visible == false)
            {
                ShowMouseCursor();
            }

            if (ActiveUiElement.Count <= 0)
            {
                HideMouseCurser();
            }

            // Escape
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape closes only the newest menu. Names are unique, so IndexOf plus one equals
                // Count only for the last entry, and the loop picks that entry; with an empty list
                // the loop does not run.
                if (ActiveUiElement.Count >= 0)
                {
                    for (int i = 0; i < ActiveUiElement.Count; i++)
                    {
                        if (ActiveUiElement.IndexOf(ActiveUiElement[i]) + 1 == ActiveUiElement.Count)
                        {
                            // Example: the list [Inventory_Menu, Feat_Menu] gives Feat_Menu here,
                            // so the feat panel's back handler runs, the list becomes
                            // [Inventory_Menu], and the method returns.
                            switch (ActiveUiElement[i])
                            {
                                case nameof(MenuNames.MainMenu):
                                    _Main_Menu_Panel.onClick_Back_Button();
                                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(ActiveUiElement[i]));
                                    // Closing the main menu when it is the only open menu hides
                                    // the cursor at once rather than on the next frame.
                                    if (ActiveUiElement.Count <= 0) { HideMouseCurser(); }
                                    return;
                                case nameof(MenuNames.Character_Inspector_Menu):
                                    _Character_Inspector_Menu_Ui_Panel.onClick_Back_Button();
                                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(ActiveUiElement[i]));
                                    return;
                                case nameof(MenuNames.Feat_Menu):
                                    _Feat_Menu_Panel.onClick_Back_Button();
                                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(ActiveUiElement[i]));
                                    return;
                                case nameof(MenuNames.Abilities_Menu):
                                    _Abilities_Menu_Ui_Panel.onClick_Back_Button();
                                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(ActiveUiElement[i]));
                                    return;
                                case nameof(MenuNames.Inventory_Menu):
                                    _Inventory_Ui_Panel.onClick_Back_Button();
                                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(ActiveUiElement[i]));
                                    return;
                                case nameof(MenuNames.DungeonMaster_Menu):
                                    _DungeonMaster_Menu_Ui_Panel.onClick_Back_Button();
                                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(ActiveUiElement[i]));
                                    return;
                                case nameof(MenuNames.Settings):
                                    _Settings_Menu_Panel.onClick_Back_Button();
                                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(ActiveUiElement[i]));
                                    return;
                            }
                            // Reached only when the last name matches no case; execution then
                            // falls through to the main menu check.
                            break;
                        }
                    }
                }

                // Reached when the list is empty or its last name matched no case: Escape adds the
                // main menu, calls its escape handler and shows the cursor.
                if (!ActiveUiElement.Contains(nameof(MenuNames.MainMenu)))
                {
                    ActiveUiElement.Add(nameof(MenuNames.MainMenu));
                    _Main_Menu_Panel.onClick_Escape_Button();
                    ShowMouseCursor();
                }
            }

            // Character Inspector
            if (Input.GetKeyDown(KeyCode.C))
            {
                // C toggles the character inspector. When the name is absent it is added and the
                // panel's escape handler runs; when present, the back handler runs and the name is
                // removed wherever it sits in the list.
                if (!ActiveUiElement.Contains(nameof(MenuNames.Character_Inspector_Menu)))
                {
                    ActiveUiElement.Add(nameof(MenuNames.Character_Inspector_Menu));
                    _Character_Inspector_Menu_Ui_Panel.onClick_Escape_Button();
                }
                else
                {
                    _Character_Inspector_Menu_Ui_Panel.onClick_Back_Button();
                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(nameof(MenuNames.Character_Inspector_Menu)));
                }

            }

            // Inventory
            if (Input.GetKeyDown(KeyCode.I))
            {
                if (!ActiveUiElement.Contains(nameof(MenuNames.Inventory_Menu)))
                {
                    ActiveUiElement.Add(nameof(MenuNames.Inventory_Menu));
                    _Inventory_Ui_Panel.onClick_Escape_Button();
                }
                else
                {
                    _Inventory_Ui_Panel.onClick_Back_Button();
                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(nameof(MenuNames.Inventory_Menu)));
                }

            }

            //Feats
            if (Input.GetKeyDown(KeyCode.LeftBracket) && !Input.GetKeyDown(KeyCode.LeftShift) && !Input.GetKeyDown(KeyCode.RightShift))
            {
                // Reached on the left bracket key when no Shift key went down in this same frame;
                // toggles the feat menu.
                if (!ActiveUiElement.Contains(nameof(MenuNames.Feat_Menu)))
                {
                    ActiveUiElement.Add(nameof(MenuNames.Feat_Menu));
                    _Feat_Menu_Panel.onClick_Escape_Button();
                }
                else
                {
                    _Feat_Menu_Panel.onClick_Back_Button();
                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(nameof(MenuNames.Feat_Menu)));
                }
            }

            // Abilities
            if (Input.GetKeyDown(KeyCode.RightBracket) && !Input.GetKeyDown(KeyCode.LeftShift) && !Input.GetKeyDown(KeyCode.RightShift))
            {
                // The same toggle for the abilities menu on the right bracket key.
                if (!ActiveUiElement.Contains(nameof(MenuNames.Abilities_Menu)))
                {
                    ActiveUiElement.Add(nameof(MenuNames.Abilities_Menu));
                    _Abilities_Menu_Ui_Panel.onClick_Escape_Button();
                }
                else
                {
                    _Abilities_Menu_Ui_Panel.onClick_Back_Button();
                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(nameof(MenuNames.Abilities_Menu)));
                }
            }

            // Dungeon Master Operations-Enter World
            if (Input.GetKeyDown(KeyCode.O))
            {
                // O toggles the dungeon master menu.
                if (!ActiveUiElement.Contains(nameof(MenuNames.DungeonMaster_Menu)))
                {
                    ActiveUiElement.Add(nameof(MenuNames.DungeonMaster_Menu));
                    _DungeonMaster_Menu_Ui_Panel.onClick_Escape_Button();
                }
                else
                {
                    _DungeonMaster_Menu_Ui_Panel.onClick_Back_Button();
                    ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(nameof(MenuNames.DungeonMaster_Menu)));
                }
            }
        }

        /// <summary>
        /// Unlocks the cursor only when isInBuildMode is set; otherwise the lock mode set by
        /// HideMouseCurser is kept and only visibility changes.
        /// </summary>
        public void ShowMouseCursor()
        {
            if (lockMouseCursor == true)
            {
                lockMouseCursor = false;

                if (isInBuildMode)
                {
                    Cursor.lockState = CursorLockMode.None;
                }
                Cursor.visible = true;

            }
        }
        /// <summary>
        /// Always resets the flag so that the next ShowMouseCursor call takes effect; uses Locked
        /// when isInBuildMode is set and Confined otherwise.
        /// </summary>
        public void HideMouseCurser()
        {
            lockMouseCursor = true;
            if (isInBuildMode)
            {
                Cursor.lockState = CursorLockMode.Locked;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Confined;
            }
            Cursor.visible = false;
        }
        /// <summary>
        /// Toggle for clicks outside the UI: it shows the cursor when the cursor is flagged hidden,
        /// not unlocked and invisible, and hides it otherwise. Clicks over a UI element change
        /// nothing.
        /// </summary>
        public void Show_or_Hide_Cursor()
        {
            if (EventSystem.current.IsPointerOverGameObject() == false)
            {
                if (lockMouseCursor == true && Cursor.lockState != CursorLockMode.None && Cursor.visible == false)
                {
                    ShowMouseCursor();
                }
                else
                {
                    HideMouseCurser();
                }
            }
        }

        private void OnApplicationFocus(bool hasFocus)
        {
        }

        #region On Mouse OnDrag Events
        /// <summary>
        /// Forwarders with a BaseEventData parameter, suited to EventTrigger entries, that pass the
        /// drag event on to each panel's onMouseDrag.
        /// </summary>
        public void Drag_MainMenu(BaseEventData data)
        {
            _Main_Menu_Panel.onMouseDrag(data);
        }
        public void Drag_Character_Inspector_Menu(BaseEventData data)
        {
            _Character_Inspector_Menu_Ui_Panel.onMouseDrag(data);
        }
        public void Drag_FeatMenu(BaseEventData data)
        {
            _Feat_Menu_Panel.onMouseDrag(data);
        }
        public void Drag_Abilities_Menu(BaseEventData data)
        {
            _Abilities_Menu_Ui_Panel.onMouseDrag(data);
        }
        public void Drag_Inventory_Menu(BaseEventData data)
        {
            _Inventory_Ui_Panel.onMouseDrag(data);
        }
        public void Drag_DungeonMaster_Menu(BaseEventData data)
        {
            _DungeonMaster_Menu_Ui_Panel.onMouseDrag(data);
        }
        public void Drag_Settings_Menu(BaseEventData data)
        {
        }


        #endregion

        /// <summary>
        /// Creates default GameSettings if there are none, subscribes each settings control to its
        /// panel handler, and fills the resolution dropdown. Listeners and options are appended
        /// rather than replaced, so this runs once, from Start.
        /// </summary>
        public void Set_Settings_Menu_Default_MonoBehaviours()
        {
            /*
             * All Calls to the settings menu must go through the Settings_Panel_Methods
            */
            if (_Settings_Menu_Panel.gameSettings == null) { _Settings_Menu_Panel.gameSettings = new GameSettings(); }

            // The delegates drop the changed value and call the handler with no arguments.
            _Settings_Menu_Panel.fullscreenToggle.onValueChanged.AddListener(delegate { _Settings_Menu_Panel.OnFullScreenToggle(); });
            _Settings_Menu_Panel.resolutionDropdown.onValueChanged.AddListener(delegate { _Settings_Menu_Panel.OnResolutionChange(); });
            _Settings_Menu_Panel.textureQualityDropdown.onValueChanged.AddListener(delegate { _Settings_Menu_Panel.OnTextureQualityChange(); });
            _Settings_Menu_Panel.antialiasingDropdown.onValueChanged.AddListener(delegate { _Settings_Menu_Panel.OnAntialiasingChange(); });
            _Settings_Menu_Panel.vSyncDropdown.onValueChanged.AddListener(delegate { _Settings_Menu_Panel.OnVSyncChange(); });
            _Settings_Menu_Panel.musicVolumeSlider.onValueChanged.AddListener(delegate { _Settings_Menu_Panel.OnMusicVolumeChange(); });

            _Settings_Menu_Panel.resolutions = Screen.resolutions;

            // Adds one option for each entry in Screen.resolutions, in the same order, after any
            // options the dropdown already has.
            foreach (Resolution resolution in _Settings_Menu_Panel.resolutions)
            {
                _Settings_Menu_Panel.resolutionDropdown.options.Add(new TMP_Dropdown.OptionData(resolution.ToString()));
            }
        }

        /// <summary>
        /// Toggle for the settings menu, which has no key of its own; it follows the same pattern
        /// as the key toggles.
        /// </summary>
        public void Open_Settings_Menu()
        {
            if (!ActiveUiElement.Contains(nameof(MenuNames.Settings)))
            {
                ActiveUiElement.Add(nameof(MenuNames.Settings));
                _Settings_Menu_Panel.onClick_Escape_Button();
            }
            else
            {
                _Settings_Menu_Panel.onClick_Back_Button();
                ActiveUiElement.RemoveAt(ActiveUiElement.IndexOf(nameof(MenuNames.Settings)));
            }
        }

        /// <summary>
        /// Calls the back handler on all seven panels whether or not they are listed; the caller
        /// clears ActiveUiElement itself.
        /// </summary>
        public void Diable_All_Menu()
        {
            _Main_Menu_Panel.onClick_Back_Button();
            _Character_Inspector_Menu_Ui_Panel.onClick_Back_Button();
            _Feat_Menu_Panel.onClick_Back_Button();
            _Abilities_Menu_Ui_Panel.onClick_Back_Button();
            _Inventory_Ui_Panel.onClick_Back_Button();
            _Settings_Menu_Panel.onClick_Back_Button();
            _DungeonMaster_Menu_Ui_Panel.onClick_Back_Button();
        }

        /// <summary>
        /// Application.Quit has no effect inside the Unity editor.
        /// </summary>
        public void Quit_Application()
        {
            Application.Quit();
        }



    }
}
