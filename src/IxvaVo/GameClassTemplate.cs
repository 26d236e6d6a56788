/*
 * ScriptableObject asset, created from the Template/ClassTemplate menu, that describes a class:
 * its name, its symbol sprite, and ordered ability and feat slot lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxvaVo
{
    [CreateAssetMenu(fileName = "Class", menuName = "Template/ClassTemplate")]
    public class GameClassTemplate : ScriptableObject
    {
        public GameClassName className;
        public Sprite ClassSymbol;
        public List<Ability_Slot> Abilities = new();
        public List<Ability_Slot> Feats = new();
    }
}
