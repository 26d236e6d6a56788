/*
 * Inventory whose item IDs are kept in one string field, not an array.
 */
using UnityEngine;

namespace IxvaVo
{
    [System.Serializable]
    public struct INVENTORY
    {
        public string ITEMSID_Array;
    }
}
