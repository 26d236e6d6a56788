/*
 * Three integer currency counts; as ints, each can hold negative values.
 */
using UnityEngine;
namespace IxvaVo
{
    [System.Serializable]
    public struct WEALTH
    {
       public int ruby;
        public int blood_ruby;
        public int soul;
    }
}
