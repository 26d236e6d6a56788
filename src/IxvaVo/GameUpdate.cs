using System.Collections.Generic;

namespace IxvaVo
{
    /// <summary>
    /// A game version and the patches installed for it
    /// </summary>
    [System.Serializable]
    public class GameUpdate
    {
        public string Version;
        public List<string> Patches = new List<string>();
    }
}
