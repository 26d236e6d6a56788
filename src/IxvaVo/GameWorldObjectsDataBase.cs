/*
 * A ScriptableObject asset, created from the SpawnableObjects menu, that holds the prefab
 * references used for spawning: the network camera, the global user, the astral hound, the astral
 * projections, and a male and female prefab for each race. It also carries a queue of pooled
 * global user objects that spawn code fills and drains at run time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace IxvaVo
{
    [CreateAssetMenu(fileName = "GameWorldSpawnableObjectsDataBase", menuName = "SpawnableObjects/GameWorldObjectDataBase")]

    public class GameWorldObjectsDataBase : ScriptableObject
    {
        public GameObject NetworkCamera;

        public GameObject globalUserPrefab;
        /// <summary>
        /// Unity does not serialize a Queue, so this pool lives only in memory on the loaded asset
        /// and starts empty whenever the asset is loaded.
        /// </summary>
        public Queue<GameObject> globalUserPrefab_SpawnPool = new Queue<GameObject>();

        [Space(10), Header("Astral Hound")]
        public GameObject AstrialHound_Prefab;

        [Space(10), Header("Astral Projections")]
        public GameObject Humanoid_Astral_Projection;
        public GameObject Non_Humanoid_Astral_Projection;

        [Space(10), Header("Races")]
        [Space(10), Header("Dragon Born Race")]
        public GameObject Male_DragonBorn_Prefab;
        public GameObject Female_DragonBorn_Prefab;

        [Space(10), Header("Elf Race")]
        public GameObject Male_Elf_Prefab;
        public GameObject Female_Elf_Prefab;

        [Space(10), Header("Gnome Race")]
        public GameObject Male_Gnome_Prefab;
        public GameObject Female_Gnome_Prefab;

        [Space(10), Header("Half_Orc Race")]
        public GameObject Male_Half_Orc_Prefab;
        public GameObject Female_Half_Orc_Prefab;

        [Space(10), Header("Human Race")]
        public GameObject Male_Human_Prefab;
        public GameObject Female_Human_Prefab;

        [Space(10), Header("Tiefling Tiefling")]
        public GameObject Male_Tiefling_Prefab;
        public GameObject Female_Tiefling_Prefab;

    }
}
