/*
 * Opens a chest with F and collects its item once with E. The item collection hides the child
 * EmberMissile object and raises OnItemCollected. Leaving the trigger closes the chest again.
 */
using UnityEngine;

namespace IxvaVo
{
    public class LootChestAnimationTrigger : MonoBehaviour
    {
        public static LootChestAnimationTrigger _Script;

        public GameObject chestObject;
        public Animator m_Animator;
        bool opened;
        bool inRange;
        bool Empty;

        /// <summary>
        /// The animator is always taken from chestObject, so that field must be assigned in the
        /// inspector or this line throws.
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

            m_Animator = chestObject.GetComponent<Animator>();
        }
        void OnTriggerEnter(Collider other)
        {
            inRange = true;
        }

        /// <summary>
        /// Any collider leaving the trigger closes the chest, and F and E stop working until one
        /// enters again.
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            m_Animator.SetBool("Open", false);
            opened = false;
            inRange = false;
        }

        /// <summary>
        /// Raised once per chest, the first time E is pressed while it is open.
        /// </summary>
        public event System.Action OnItemCollected;
        void Update()
        {
            if(inRange && Input.GetKeyDown(KeyCode.F))
            {
                m_Animator.SetBool("Open", true);
                opened = true;
            }
            if (opened && Input.GetKeyDown(KeyCode.E))
            {
                // Empty stays true afterwards, so pressing E again does nothing, even after the
                // chest is closed and reopened.
                if(Empty == false)
                {
                    Empty = true;
                    // Needs an EmberMissile on this object or one of its active children;
                    // otherwise GetComponentInChildren returns null and this throws before the
                    // event fires.
                    GetComponentInChildren<EmberMissile>().gameObject.SetActive(false);
                    OnItemCollected?.Invoke();
                }
            }
        }
    }
}
