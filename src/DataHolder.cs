/*
 * Keeps TriggerEnemy.enemyButtles.Obj alive across scene loads, restarts game time and shows the
 * canvas.
 */
using UnityEngine;

public class DataHolder : MonoBehaviour
{
    [SerializeField] private Canvas canvas;
    public void AttackMonster()
    {
        DontDestroyOnLoad(TriggerEnemy.enemyButtles.Obj);
        Time.timeScale = 1;
        canvas.gameObject.SetActive(true);
    }
}
