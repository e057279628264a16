/*
 * Opens the pre-battle panel when this trigger meets a boss, and handles running away from it.
 * OnTriggerEnter2D loads the EnemyButtle asset into the static enemyButtles, which DataHolder
 * reads later. For a boss listed in Enemies_all it pauses time, registers the enemy, fills the
 * stat texts and shows ButtleArena. RunPlayer either disables the run button or steps the player
 * away, takes 5% of maximum health, clears the battle and resumes time.
 */
using System;
using Assets.Characters.Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TriggerEnemy : MonoBehaviour
{
    [Header("Canvas: Объект представления информации о битве")]
    [SerializeField] private Canvas ButtleArena;
    [Header("Image: Изображение монстра")]
    [SerializeField] private Image image;
    [Header("Текст: Атака монстра")]
    [SerializeField] private TextMeshProUGUI txtAttack;
    [Header("Текст: Защита монстра")]
    [SerializeField] private TextMeshProUGUI txtDefense;
    [Header("Текст: Жизни монстра")]
    [SerializeField] private TextMeshProUGUI txtHealth;
    [Header("Текст: Скорость монстра")]
    [SerializeField] private TextMeshProUGUI txtSpeed;
    [Header("Текст: Интеллект монстра")]
    [SerializeField] private TextMeshProUGUI txtIntellect;
    [Header("Текст: Удача монстра")]
    [SerializeField] private TextMeshProUGUI txtLucky;
    [Header("Текст: Имя монстра")]
    [SerializeField] private TextMeshProUGUI txtName;

    private Enemies enemy;
    private EnemyInfo enemiesAll;
    public static EnemyButtle enemyButtles;

    [SerializeField] private PlayerController playerController;

    // для процента побеги, когда dialog
    [SerializeField] private Button RunButton;

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Only tags whose part before '|' is Enemy go on; ordinary enemies stop once enemy and
        // enemyButtles are set.
        if (col.tag.Split('|')[0] != "Enemy")
        {
            return;
        }

        enemy = col.GetComponent<Enemies>();
        enemyButtles = Resources.Load<EnemyButtle>("Enemies/Buttle/EnemyButtle");

        if (!enemy.IsBoss)
        {
            return;
        }

        // разрешить убежать при bossDialog
        RunButton.interactable = true;

        enemiesAll = Resources.Load<EnemyInfo>("Enemies/Enemies_all");

        foreach (var item in enemiesAll.Enemies)
        {
            // Matched by object name against Enemies_all; with no match the panel never opens and
            // the game goes on.
            if (item.name == col.name)
            {
                Time.timeScale = 0;
                enemyButtles.SetEnemies(enemy, col.gameObject);
                image.sprite = col.GetComponent<SpriteRenderer>().sprite;
                txtName.text = enemy.Name;
                txtAttack.text = enemy.Attack.ToString();
                txtDefense.text = enemy.Defense.ToString();
                txtHealth.text = enemy.Health.ToString();
                txtSpeed.text = enemy.Speed.ToString();
                txtIntellect.text = enemy.Intellect.ToString();
                txtLucky.text = enemy.Lucky.ToString();
                ButtleArena.gameObject.SetActive(true);
                return;
            }
        }
    }

    public void RunPlayer()
    {
        
        System.Random rnd = new System.Random();
        // Escape fails only when the player is slower than three times the enemy's speed and a
        // 0–99 roll exceeds player luck minus three times enemy luck. With ghost speed 1.5, player
        // speed 3 and luck 50 against 10, the threshold is 20, and 79 of 100 rolls fail.
        if (PlayerCharacter.Speed < enemy.Speed * 3 && rnd.Next(0, 100) > PlayerCharacter.Lucky - (enemy.Lucky * 3))
        {
            // если не получилось убежать то отключить кнопку
            RunButton.interactable = false;
            Debug.Log("Побег не удался");
            return;
        }

        Debug.Log("Вы успешно сбежали! Но потеряли 5% hp");

        var player = GameObject.FindGameObjectWithTag("Player");
        var positionAnimation = playerController.GetPositionAnimation();
        var move = new Vector3(0, 0, 0);
        float stepX = 0.3f;
        float stepY = 0.3f;

        // The step is subtracted, so the player moves opposite to move. In case 0 with flipX true,
        // move.x is -0.3 and the player moves +0.3 on x; any other value leaves the player in
        // place.
        switch (positionAnimation)
        {
            // Right
            case 0:
                bool isSpriteFlip = player.GetComponent<SpriteRenderer>().flipX;
                move.x = isSpriteFlip ? -stepX : stepX;
                break;
            case 1:
                move.y = stepY;
                break;
            case 2:
                move.y = -stepY;
                break;
        }

        player.transform.position -= move;

        // убавить hp у User
        PlayerCharacter.Health -= PlayerCharacter.HealthMax * 0.05f;

        enemyButtles.RemoveEnemies();
        ButtleArena.gameObject.SetActive(false);
        Time.timeScale = 1;
    }
}
