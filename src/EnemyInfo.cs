/*
 * Asset holding an editable list of GameObjects; the setter can replace the whole list.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Enemies", menuName = "EnemyManagment/New Enemies")]
public class EnemyInfo : ScriptableObject
{
    [SerializeField] private List<GameObject> enemies;
    public List<GameObject> Enemies { 
        get => enemies;
        set => enemies = value;
    }
}
