/*
 * Switches the linked password field from masked to plain text; nothing here masks it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    public class ShowPasswordInputFieldContent : MonoBehaviour
    {
        public InputField passwordInputField;
        #region Ui Component Function Methods 
        public void OnClick_showPassword()
        {
            passwordInputField.contentType = InputField.ContentType.Standard;
        }

        #endregion
    }
}
