/*
 * Moves saved login details between PlayerPrefs and the UI. The fetch method writes the stored
 * email and user name into this panel's fields and into LoginClient's login fields. The save
 * method stores both values, and the delete method clears all PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxvaVo
{
    /// <summary>
    /// Loads the Cache Login Date into LoginClient._Script 
    /// </summary>
    public class Login_Cache : MonoBehaviour
    {
        public InputField playerNameInputField, playerEmailInputField;

        #region Public Function Methods
        public void _Fetch_All_Cached_Login_Data()
        {
            if (PlayerPrefs.HasKey("UserName") && PlayerPrefs.HasKey("Email"))
            {
                Debug.Log(
                    "Player Pref Saved ==>" + 
                    " UserName: ["+PlayerPrefs.GetString("UserName") + "]" +
                    " UserEmail: ["+PlayerPrefs.GetString("Email")+"] ");
            }
            // This runs even when the keys are missing; GetString then returns its default, so the
            // fields are overwritten either way.
            playerEmailInputField.text =
                LoginClient._Script.loginUserEmail_InputField.text = 
                PlayerPrefs.GetString("Email");
            playerNameInputField.text =
                LoginClient._Script.loginUserName_InputField.text = 
                PlayerPrefs.GetString("UserName");
        }

        public void SaveUserName_SaveUserEmail(string userName, string userEmail)
        {
            PlayerPrefs.SetString("UserName", userName);
            PlayerPrefs.SetString("Email", userEmail);
        }
        public void DeleteAll_User_Pref_Data()
        {
            // Removes every PlayerPrefs key for the application, not only the two login keys.
            PlayerPrefs.DeleteAll();
        }
        #endregion
    }
}
