using UnityEngine;

namespace IxvaVo.GameContent
{
public enum QuestTypeEnum{
// go to room at location get this information return to questGiver like rescue the princess
delivery,
////like go take out this enemies and return to questGiver
escort,
 ///like solving a sudoko puzzle  needed to gain access to sub quest section or dugenous in game world
puzzle,
tutorial,
//the go and explore area quest which unlocks the map for minimap purpose
exploration
}
}
