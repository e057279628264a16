/*
 * Snapshots every live enemy into plain serializable records that BinarySerializer writes to and
 * reads from the enemy save file. SaveChanges walks the given EnemyInfo groups and flattens all
 * their enemies into one list, replacing whatever was held before.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

[System.Serializable]
public class DataEnemySerialized
{
    /// <summary>
    /// Starts empty so a new object, such as the one returned when no enemy file exists, holds no
    /// enemies rather than null.
    /// </summary>
    public List<DataEnemy> EnemiesAll { get; set; } = new List<DataEnemy>();

    public void SaveChanges(EnemyInfo[] enemiesAll)
    {
        // A fresh list each call, so saving twice does not duplicate enemies; an empty array
        // leaves the list empty.
        EnemiesAll = new List<DataEnemy>();
        foreach (var item in enemiesAll)
        {
            EnemiesAll.AddRange(item.Enemies.Select(x=> new DataEnemy()
            {
                PrefabName=x.GetComponent<Enemies>().PrefabName,
                Name=x.GetComponent<Enemies>().Name,
                Attack=x.GetComponent<Enemies>().Attack,
                Defense=x.GetComponent<Enemies>().Defense,
                Health=x.GetComponent<Enemies>().Health,
                HealthMax=x.GetComponent<Enemies>().HealthMax,
                Speed=x.GetComponent<Enemies>().Speed,
                Intellect=x.GetComponent<Enemies>().Intellect,
                Lucky=x.GetComponent<Enemies>().Lucky,
                Ratio=x.GetComponent<Enemies>().Ratio,
                Exp=x.GetComponent<Enemies>().Exp,
                Rollback=x.GetComponent<Enemies>().Rollback,
                X=x.GetComponent<Enemies>().Position.x,
                Y=x.GetComponent<Enemies>().Position.y,
                Z=x.GetComponent<Enemies>().Position.z,
                ItemCountData= x.GetComponent<Enemies>().itemCountData,
            }));
        }
    }

    [System.Serializable]
    public class DataEnemy
    {
        public string PrefabName { get; set; }
        public string Name { get; set; }
        public float Attack { get; set; }
        public float Defense { get; set; }
        public float Health { get; set; }
        public float HealthMax { get; set; }
        public float Speed { get; set; }
        public float Intellect { get; set; }
        public float Lucky { get; set; }
        public float Ratio { get; set; }
        public int Exp { get; set; }
        public int Rollback { get; set; }
        /// <summary>
        /// Position is kept as three floats because Vector3 is not among the types SaveBinder
        /// admits, so a stored vector would fail to load.
        /// </summary>
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
        public List<(int,int)> ItemCountData { get; set; } = new List<(int,int)>();
    }
}
