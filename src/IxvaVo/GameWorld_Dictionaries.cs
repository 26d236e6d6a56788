/*
 * A ScriptableObject asset that holds shared world lookups: user and NPC entities keyed by string,
 * saved identity data, the current update version and updates keyed by version string. The
 * example's Register sets the version to 0.1 and gives this same instance to GameWorld and
 * Launcher_Update_Manager.
 */
using System.Collections.Generic;
using UnityEngine;
using IxvaVo.GameContent;

namespace IxvaVo
{
    /// <summary>
    /// The game world's entities, saved identities, updates and game book
    /// </summary>
    [CreateAssetMenu(fileName = "GameWorld_Dictionaries", menuName = "Template/GameWorldDictionaries")]
    public class GameWorld_Dictionaries : ScriptableObject
    {
        public Dictionary<string, Entity> GameWorld_UsersEntities_Dictionary = new Dictionary<string, Entity>();
        public Dictionary<string, Entity> GameWorld_NPCEntities_Dictionary = new Dictionary<string, Entity>();
        public List<LivingEntity_DataBaseTemplate> Saved_Entity_Identity_Data = new List<LivingEntity_DataBaseTemplate>();
        public string Current_Update_Version;
        public Dictionary<string, GameUpdate> gameUpdates = new Dictionary<string, GameUpdate>();
        public GameBook NeverRage_Game_Book;
    }
}
