using UnityEngine;

namespace IxvaVo.GameContent{
public enum TaskTypeEnum
{

    // for escaping up rocks or reaching for button and pressing button or unlocking a term
 key_press,

kill,
gather,
solve,
locate


};   
}
