/*
 * Holds small shared helpers and three visual-effect behaviours. One helper is an attribute that
 * marks fields as read-only in the inspector, and another is a string extension that removes all
 * double quotes. The effects fade a light out over a set time, randomize an audio source's pitch
 * once at start, and spin an object at a constant rate in local or world space.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using MelvoLor.Utility;


namespace MelvoLor.Utility
{
    public class ReadOnly_Utility : PropertyAttribute
    {
    }

    #region Utilities Extensions
    //Removing Quotes Netowrk
    public static class RemoveQuotes_Utility
    {
        /// <summary>
        /// Throws on a null string, since Replace is called on it directly.
        /// </summary>
        public static string RemoveQuotes(this string Value)
        {
            return Value.Replace("\"", "");
        }
    }
    #endregion Utilities Extensions
}

namespace EpicToonFX
{
    /// <summary>
    /// Lowers the light by equal steps so it reaches zero after life seconds. Example: with an
    /// intensity of 2 and a life of 0.2, it drops by 10 per second.
    /// </summary>
    public class ETFXLightFade : MonoBehaviour
    {
        private Light li;
        private float initIntensity;
        [Header("Seconds to dim the light")]
        public float life = 0.2f;
        public bool killAfterLife = true;

        void Start()
        {
            if (gameObject.GetComponent<Light>())
            {
                li = gameObject.GetComponent<Light>();
                initIntensity = li.intensity;
            }
            else
            {
                print("No light object found on " + gameObject.name);
            }
        }


        void Update()
        {
            // After the Light is destroyed this check fails, so Update stops touching li.
            if (gameObject.GetComponent<Light>())
            {
                li.intensity = li.intensity - (initIntensity * (Time.deltaTime / life));

                if (killAfterLife)
                    if (li.intensity <= 0)
                        Destroy(gameObject.GetComponent<Light>());



            }

        }
    }
}
namespace EpicToonFX
{
    public class ETFXPitchRandomizer : MonoBehaviour
    {
        public float randomPercent = 10;

        void Start()
        {

            // Multiplies the existing pitch by a factor between 1 minus and 1 plus the percentage,
            // for example 0.9 to 1.1 at 10. Needs an AudioSource on the object.
            transform.GetComponent<AudioSource>().pitch *= 1 + UnityEngine.Random.Range(-randomPercent / 100, randomPercent / 100);
        }

    }
}
namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {
        /// <summary>
        /// The values are degrees per second, because they are scaled by the frame time before each
        /// Rotate call.
        /// </summary>
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector = Vector3.zero;
        public spaceEnum rotateSpace;
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if (rotateSpace == spaceEnum.Local)
                transform.Rotate(rotateVector * Time.deltaTime);

            if (rotateSpace == spaceEnum.World)
                transform.Rotate(rotateVector * Time.deltaTime, Space.World);





        }
        public enum spaceEnum { Local, World }
    }
}
