/*
 * Contract for objects that take an Entity's data through ReceiveDataFor.
 */
using UnityEngine;
namespace IxvaVo
{
   public interface HealthListener_Interface
    {
         public void ReceiveDataFor(Entity entityScript);
    }
}
