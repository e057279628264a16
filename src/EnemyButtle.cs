/*
 * Shared asset holding one Enemies reference and one GameObject. SetEnemies stores both and
 * returns the Enemies passed in, while RemoveEnemies clears only the Enemies field and leaves obj
 * as it was.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "EnemyButtle", menuName = "EnemyManagment/EnemeButtle 1 раз")]
public class EnemyButtle : ScriptableObject
{
    [SerializeField] private Enemies enemies;
    [SerializeField] private GameObject obj;
    public Enemies Enemies { get => enemies; set => enemies = value; }
    public GameObject Obj { get => obj; set => obj = value; }

    public Enemies SetEnemies(Enemies enemies, GameObject obj)
    {
        this.enemies = enemies;
        this.obj = obj;
        return enemies;
    }

    public void RemoveEnemies() => enemies = null;
}
