/*
 * Fills a UI Text with a fixed legal notice when the component starts, joining a version label, an
 * ownership line and a licence link into one string.
 */
using UnityEngine;
using UnityEngine.UI;
namespace IxvaVo
{
    public class Terms : MonoBehaviour
    {
        /// <summary>
        /// Needs a reference set in the Inspector, because Start writes to it without a null check.
        /// </summary>
        public Text UserTerms;
        private string GameVersion;
        private string WizardUrl = "https://media.wizards.com/2016/downloads/DND/SRD-OGL_V5.1.pdf";
        void Start()
        {
            // Vertical bars separate the segments, so the notice reads as one line of text.
            UserTerms.text =
                        "Launcher Version: " +GameVersion+ 
            "  | NeverRage, © caltaRia Live Tv, All rights to reserved | " +
            "All Dungeon & Dragon 4th Edition contents used are ™ © by Wizards of the Coast's Open Game License, in the USA and other countries. Used with permission.| Legal Terms: "+WizardUrl + " | Dungeons & Dragons 4th Edition Game System License. ";
  
        }
        void Update()
        {

        }
    }
}
