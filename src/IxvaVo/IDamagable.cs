/*
 * Contract for anything that can have a float damage amount applied.
 */
using UnityEngine;
namespace IxvaVo
{
    public interface IDamagable
    {
        public void TakeDamage(float amount);
    }
}
