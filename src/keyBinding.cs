/*
 * An asset that stores the jump-kick key and resolves action names to keys.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "keyBinding", menuName = "Keybinding")]
public class keyBinding : ScriptableObject
{
    public KeyCode JumpKick_KeyCode;
    public string jumpString;

    /// <summary>
    /// Any name other than "JumpKickSomeone" gives KeyCode.None.
    /// </summary>
    public KeyCode Get_KeyCode_Binded_To(string actionName) {
        if (actionName == "JumpKickSomeone") {
            return JumpKick_KeyCode;
        }
        return KeyCode.None; 
    }
}
