/*
 * Stores an enemy's items as two parallel serialized lists, where each index of ItemWorld pairs
 * with the amount at the same index of Count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Characters.Enemy.ScriptsEnemy
{
	[System.Serializable]
	public class EnemiesItemWorld
	{
        [field: SerializeField] public List<ItemInfo> ItemWorld { get; set; } = new List<ItemInfo>();
        [field: SerializeField] public List<int> Count { get; set; } = new List<int>();

        public EnemiesItemWorld()
        {
            
        }

        /// <summary>
        /// Adds one entry to each list so both lists stay the same length; adding to only one list
        /// breaks the index pairing.
        /// </summary>
        public EnemiesItemWorld(ItemInfo itemInfo, int count)
        {
            ItemWorld.Add(itemInfo);
            Count.Add(count);
        }
	}
}
