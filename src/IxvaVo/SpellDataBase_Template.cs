/*
 * An asset that carries the ember sprite; Register creates it and sets the sprite.
 */
using UnityEngine;

namespace IxvaVo
{
    [CreateAssetMenu(fileName = "SpellDataBase", menuName = "Template/SpellDataBase")]
    public class SpellDataBase_Template : ScriptableObject
    {
        public Sprite EmberSprite;
    }
}
