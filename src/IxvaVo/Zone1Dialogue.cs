/*
 * Holds zone one's state: a manager singleton that carries the current quest ID, and a dialogue
 * template that stores tutorial text lines with a line counter and per-line completion flags for
 * each sequence. Awake fills the text lines from literals. The template itself never reads the
 * counters or flags, which start at zero and false.
 */
using UnityEngine;
using MelvoLor.Utility;
using UnityEngine.UI;

namespace IxvaVo
{
    /// <summary>
    /// The first instance to wake becomes _Script; later ones disable themselves, which stops their
    /// Update but keeps the GameObject.
    /// </summary>
    public class Zone1Manager : MonoBehaviour
    {
        public static Zone1Manager _Script;

        [ReadOnly_Utility]
        public string currentQuestID;

        private void Awake()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else
            {
                if(_Script != null && _Script != this)
                {
                    enabled = false;
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }

    /// <summary>
    /// Tutorial dialogue data for the zone intro: four text boxes, a Sentence array, and five
    /// sequences (movement, angel, guardian ember, inventory and damage), each with a line counter
    /// and one completion flag per line.
    /// </summary>
    public class Zone1_Intro_DialogueTemplate : MonoBehaviour
    {
        public static Zone1_Intro_DialogueTemplate _Script;
        
        
        /// <summary>
        /// Four UI Text references; this class never writes to them.
        /// </summary>
        public Text DialogueText_Box1;
        public Text DialogueText_Box2;
        public Text DialogueText_Box3;
        public Text DialogueText_Box4;

        /// <summary>
        /// Not assigned in this class; it holds whatever the serialized scene or prefab gives it.
        /// </summary>
        public string[] Sentence;

        /// <summary>
        /// The counters start at zero, and nothing in this class advances them.
        /// </summary>
        public  int MovementIntruction_Count = 0;
        public string MovementInstruction1;
        public bool MovementInstruction1_Complete = false;
        public string MovementInstruction2;
        public bool MovementInstruction2_Complete = false;
        public string MovementInstruction3;
        public bool MovementInstruction3_Complete = false;
        public string MovementInstruction4;
        public bool MovementInstruction4_Complete = false;

        /// <summary>
        /// The angel sequence adds an overall AngelInstructions_Complete flag beside the per-line
        /// flags, and the guardian ember sequence has a matching GuardianEmber_DialogueComplete.
        /// </summary>
        public int Angel_dialogueLineCount = 0;
        public bool AngelInstructions_Complete = false;
        public string AngelInstruction1;
        public bool AngelInstruction1_Complete = false;
        public string AngelInstruction2;
        public bool AngelInstruction2_Complete = false;
        public string AngelInstruction3;
        public bool AngelInstruction3_Complete = false;
        public string AngelInstruction4;
        public bool AngelInstruction4_Complete = false;

        /// <summary>
        /// There are eight guardian ember slots, but Awake assigns only texts 1 to 7, so text 8
        /// keeps its serialized value.
        /// </summary>
        public  int GuardianEmberTextLine_Count = 0;
        public bool GuardianEmber_DialogueComplete = false;
        public string GuardianEmber_TutorialText1;
        public bool GuardianEmber_TutorialText1_Complete = false;
        public string GuardianEmber_TutorialText2;
        public bool GuardianEmber_TutorialText2_Complete = false;
        public string GuardianEmber_TutorialText3;
        public bool GuardianEmber_TutorialText3_Complete = false;
        public string GuardianEmber_TutorialText4;
        public bool GuardianEmber_TutorialText4_Complete = false;
        public string GuardianEmber_TutorialText5;
        public bool GuardianEmber_TutorialText5_Complete = false;
        public string GuardianEmber_TutorialText6;
        public bool GuardianEmber_TutorialText6_Complete = false;
        public string GuardianEmber_TutorialText7;
        public bool GuardianEmber_TutorialText7_Complete = false;
        public string GuardianEmber_TutorialText8;
        public bool GuardianEmber_TutorialText8_Complete = false;

        public  int inventoryTutorialDialogueCount = 0;
        public string Inventory_Tutorial_Text1;
        public bool Inventory_Tutorial_Text1_Complete = false;
        public string Inventory_Tutorial_Text2;
        public bool Inventory_Tutorial_Text2_Complete = false;
        public string Inventory_Tutorial_Text3;
        public bool Inventory_Tutorial_Text3_Complete = false;
        public string Inventory_Tutorial_Text4;
        public bool Inventory_Tutorial_Text4_Complete = false;

        /// <summary>
        /// The damage sequence has only two lines, and its texts are set last in Awake.
        /// </summary>
        public int DamageTutorial_Count = 0;
        public string Damage_TutorialText1;
        public bool Damage_TutorialText1_Complete = false;
        public string Damage_TutorialText2;
        public bool Damage_TutorialText2_Complete = false;

        /// <summary>
        /// Starts false, and this class never changes it.
        /// </summary>
        public bool textLineTypingComplete = false;

        /// <summary>
        /// A duplicate removes only this component and leaves its GameObject. Awake runs before
        /// OnEnable, so a duplicate has already filled its own strings by then.
        /// </summary>
        private void OnEnable()
        {
            if (_Script == null)
            {
                _Script = this;
            }
            else if (_Script != this)
            {
                Destroy(this);
            }
        }

        /// <summary>
        /// Awake runs after Unity deserializes the component, so these literals replace any
        /// Inspector values for the fields assigned here.
        /// </summary>
        private void Awake()
        {
            MovementInstruction1 = "Use WASD to move and your Mouse to Look around.";
            MovementInstruction2 = "Excellent! If You click [Escape] you will find ways to adjust yourself to this world!";
            MovementInstruction3 = "Now that you know how to move and look around. Try going to your spawner, I'm sure she's waiting to greet you!";
            MovementInstruction4 = "To Jump [SpaceBar].";

            AngelInstruction1 = "Welcome To The Astral Plane young spirit.";
            AngelInstruction2 = "Your spawning has a great purpose, which is to increase the population of those existing on the lower plane. ";
            AngelInstruction3 = "In Order to pass through this realm, you must complete few challenges. Are you ready?";
            AngelInstruction4 = "Great! Now I shall manifest the key to the gates. Good Luck!";

            GuardianEmber_TutorialText1 = "Hi There Young Spirit";
            GuardianEmber_TutorialText2 = "I am Garyx, The Guardian Angel of Flames";
            GuardianEmber_TutorialText3 = "I will assit you with power-ups and new vessels.";
            GuardianEmber_TutorialText4 = "If you retrieve an ember from below!";
            GuardianEmber_TutorialText5 = "You are back! Now, let me see the tressure!...";
            GuardianEmber_TutorialText6 = "Splended! Every living spirit has its own dimesion for storing any item, an INVENTORY. It's automatic, all you have to is think about it and BOOM!...";
            GuardianEmber_TutorialText7 = "You are one smart little spirit...Keep listening to your inner voice and you shall never go astray";

            Inventory_Tutorial_Text1 = "Click the 'I' button on your keyboard to find out where you kept the tressure."; 
            Inventory_Tutorial_Text2 = "That is your inventory. You can only keep 20 items in it, the item's size does not matter.";
            Inventory_Tutorial_Text3 = "You are soul-bound to your inventory and the weight of the item within it adds on to your own weight.";
            Inventory_Tutorial_Text4 = "Remember 'I' is for Inventory. Now, Click 'I' to close your inventory.";

            Damage_TutorialText1 = "Yey! You've taken your very first leap! However, you've also taken a decent amount of fall damage! Sadly, getting damaged is not a good thing."; 
            Damage_TutorialText2 = "If your healthbar, which is at the top left drops to zero Deva will have to reset and respawn you.Please be careful, I dont think this place is safe.";

        }
    }
}
