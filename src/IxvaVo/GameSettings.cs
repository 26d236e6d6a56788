namespace IxvaVo
{
    /// <summary>
    /// The settings the player chose in the settings menu
    /// </summary>
    [System.Serializable]
    public class GameSettings
    {
        public bool fullscreen;
        public int textureQuality;
        public int antialiasing;
        public int vSync;
        public float musicVolume;
    }
}
