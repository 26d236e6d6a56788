/*
 * Settings panel handler that implements iMenu_Ui_Panel: Escape toggles the panel and Back closes
 * it. Each change handler reads its control, applies the value to Screen, QualitySettings or the
 * music AudioSource, and stores it in gameSettings. Resolution is the one exception: it is applied
 * but not stored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IxvaVo{
    [System.Serializable]
    public struct Settings_Menu_Panel : iMenu_Ui_Panel{
        public GameObject SettingMenuPanel;

        //Awake Data
        public Toggle fullscreenToggle;
        public TMP_Dropdown resolutionDropdown;
        public TMP_Dropdown textureQualityDropdown;
        public TMP_Dropdown antialiasingDropdown;
        public TMP_Dropdown vSyncDropdown;
        public Slider musicVolumeSlider;
        public AudioSource MusicSource;

        public Resolution[] resolutions;

        public GameSettings gameSettings;

        public void onClick_Back_Button(){
            if(SettingMenuPanel.activeInHierarchy){
                SettingMenuPanel.SetActive(false);
            }
        }

        public void onClick_Escape_Button(){

            if(SettingMenuPanel.activeInHierarchy){
                SettingMenuPanel.SetActive(false);
            }else{
                SettingMenuPanel.SetActive(true);
            }
        }

        public void onClick_Next_Button(){
            return;
        }

        public void onClick_OpenTab(){
        }

        public void OnFullScreenToggle(){
            bool state = fullscreenToggle.isOn;
            Screen.fullScreen = state;
            gameSettings.fullscreen = state;
        }
        public void OnResolutionChange() {
            // The dropdown index picks from resolutions, so the dropdown options must follow the
            // same order. The current fullscreen state is kept.
            Screen.SetResolution(resolutions[resolutionDropdown.value].width, resolutions[resolutionDropdown.value].height, Screen.fullScreen);
        }
        public void OnTextureQualityChange() {
            int textureQuality = textureQualityDropdown.value;
            // masterTextureLimit skips mip levels: 0 gives full texture resolution, 1 half and 2 a
            // quarter.
            QualitySettings.masterTextureLimit = textureQuality;
            gameSettings.textureQuality = textureQuality;
        }
        public void OnAntialiasingChange() {
            // Index n becomes 2 to the power n samples: 0 gives 1, 1 gives 2, 2 gives 4 and 3
            // gives 8.
            int antialiasing = (int)Mathf.Pow(2f, antialiasingDropdown.value);
            QualitySettings.antiAliasing = antialiasing;
            gameSettings.antialiasing = antialiasing;
        }
        public void OnVSyncChange() {
            int vSync = vSyncDropdown.value;
            // vSyncCount 0 turns vsync off, 1 waits for every vertical blank and 2 for every
            // second one.
            QualitySettings.vSyncCount = vSync;
            gameSettings.vSync = vSync;
        }
        public void OnMusicVolumeChange() {
            float musicVolume = musicVolumeSlider.value;
            MusicSource.volume = musicVolume;
            gameSettings.musicVolume = musicVolume;
        }
        public void OnApplySetting() { }


        public void onMouseDrag(BaseEventData data){
        }
    }
}
