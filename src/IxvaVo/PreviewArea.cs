/*
 * Deactivates its GameObject on enable when DisableSelf is set, and does nothing otherwise.
 */
using UnityEngine;

namespace IxvaVo
{
    public class PreviewArea : MonoBehaviour
    {
        public bool DisableSelf;

        private void OnEnable()
        {
            if (DisableSelf == false) { return; }

            gameObject.SetActive(false);
        }
    }
}
