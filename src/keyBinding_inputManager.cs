/*
 * Keeps one persistent instance that prints a message in each frame where the key bound to the
 * jump-kick action goes down, and lets an options menu rebind that key.
 */
using UnityEngine;

public class keyBinding_inputManager : MonoBehaviour
{
    public keyBinding keyBinding;
    public static keyBinding_inputManager instance;
 
    /// <summary>
    /// The first enabled instance claims instance; any later one destroys its own component.
    /// </summary>
    private void OnEnable() {
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(this);
        }

        DontDestroyOnLoad(this);
    }
    
    private void Awake() {
        
    }

    public bool Is_Current_KeyBoard_Input_Matching_KeyCode_Binded_To_Action_Name(string actionName) {
        if (Input.GetKeyDown(keyBinding.Get_KeyCode_Binded_To(actionName)))
        {
			return true;

		} else {
			return false;
		}
    }

    void Update()
    {
        if (Is_Current_KeyBoard_Input_Matching_KeyCode_Binded_To_Action_Name("JumpKickSomeone"))
        {
            print(" Activated the key to JumpKickSomeone");

        }
    }

    /// <summary>
    /// Only "R" rebinds; any other name leaves the key unchanged.
    /// </summary>
    public void UI_Options_Menu_Change_JumpKickSomeone_KeyBind_To_KeyCode(string keycodeName) {
        if (keycodeName == "R") {
            keyBinding.JumpKick_KeyCode = KeyCode.R;
        }
    }
}
