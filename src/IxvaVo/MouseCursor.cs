/*
 * Locks and hides the cursor at start when a LoginClient instance exists. Escape then flips
 * between locked-and-hidden and free-and-visible, with lockMouseCursor tracking the state.
 */
using UnityEngine;

namespace IxvaVo {

    public class MouseCursor : MonoBehaviour {
        private bool lockMouseCursor;

        void OnEnable(){
            lockMouseCursor = true;
        }

        void Start(){
            // Without a LoginClient the cursor is not locked here, but lockMouseCursor is already
            // true from OnEnable. The first Escape press therefore takes the unlock branch and
            // leaves the cursor free.
            if (LoginClient._Script == null) {
                print("GameMenu : OFFLINE");
                return;
            }

            if (lockMouseCursor) {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }

        void Update(){
            if (Input.GetKeyDown(KeyCode.Escape)) {
                if (lockMouseCursor) {
                    lockMouseCursor = false;
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                } else {
                    LockCursor();
                }
            }
        }

        void LockCursor(){
            lockMouseCursor = true;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }
}
