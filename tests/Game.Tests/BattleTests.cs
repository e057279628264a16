/*
 * Drives the boss met on the map and the turn-based battle scene through the test host, sending
 * collision and animation-event messages by hand in the order the game expects them. StartBattle
 * makes the map slime the kept battle enemy, registers House and Battle and loads the battle. The
 * Battle builder stores the hero and monster animators in static fields that MonsterTurn and the
 * tests read. A hero turn is a mouse press, a frame, then AttackMonster and AttackMonsterEnd; a
 * monster turn is MonsterTurn.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A boss met on the map, and the battle with it turn by turn.
/// </summary>
public class BattleTests : GameTest
{
    [Fact]
    public void BossStopsTheGameShowsItsStatsLetsTheHeroTryToRunOrAttack()
    {
        TriggerEnemy trigger = null;
        Canvas loading = null;
        var map = MapScene.Build(scene =>
        {
            scene.Slime.GetComponent<Enemies>().Set("isBoss", true);
            trigger = scene.Hero.AddComponent<TriggerEnemy>().Set("ButtleArena", Make("Arena", null, false).AddComponent<Canvas>())
                .Set("image", Image("Boss")).Set("playerController", scene.Player).Set("RunButton", Make("Run").AddComponent<Button>());
            foreach (string text in new[] { "Attack", "Defense", "Health", "Speed", "Intellect", "Lucky", "Name" })
            {
                trigger.Set("txt" + text, Text("txt" + text));
            }
            loading = Make("Loading", null, false).AddComponent<Canvas>();
        });
        var boss = map.Slime.GetComponent<Enemies>();
        var arena = Find<Canvas>("Arena").gameObject;
        // A frame passes before the collision, so whatever the scene's components do in their
        // first frame is done before the hero meets the boss.
        Host.Frame();
        // The physics contact is simulated by sending the trigger message straight to the hero
        // with the slime's collider.
        map.Hero.SendMessage("OnTriggerEnter2D", map.Slime.GetComponent<BoxCollider2D>());
        Assert.Equal((0f, true), (Time.timeScale, arena.activeSelf));
        Assert.Equal(boss.Name, Find<TMPro.TextMeshProUGUI>("txtName").text);
        Assert.Same(boss, TriggerEnemy.enemyButtles.Enemies);

        // Slow and unlucky: the flight fails.
        PlayerCharacter.Speed = 0;
        PlayerCharacter.Lucky = 0;
        trigger.RunPlayer();
        Assert.False(Find<Button>("Run").interactable);

        PlayerCharacter.Speed = 1;
        trigger.RunPlayer();
        // With Speed 1 the flight works: time runs again, the arena closes and the hero is moved
        // to x = -0.3, and 28.5 is the health the test expects after both attempts.
        Assert.Equal((1f, false, -0.3f), (Time.timeScale, arena.activeSelf, map.Hero.transform.position.x));
        Assert.Equal(28.5f, PlayerCharacter.Health);
        // Once the hero has fled, the stored battle enemy is cleared.
        Assert.Null(TriggerEnemy.enemyButtles.Enemies);

        // A boss missing from Enemies_all opens no panel and doesn't stop the game.
        var copy = UnityEngine.Object.Instantiate(map.Slime);
        map.Hero.SendMessage("OnTriggerEnter2D", copy.GetComponent<BoxCollider2D>());
        Assert.Equal((1f, false), (Time.timeScale, arena.activeSelf));
        UnityEngine.Object.Destroy(copy);

        map.Hero.SendMessage("OnTriggerEnter2D", map.Slime.GetComponent<BoxCollider2D>());
        // AttackMonster on a fresh DataHolder shows the loading canvas and leaves time running.
        Make("DataHolder").AddComponent<DataHolder>().Set("canvas", loading).AttackMonster();
        Assert.Equal((1f, true), (Time.timeScale, loading.gameObject.activeSelf));
        SceneManager.LoadScene(1);
        // The load at the end of this frame destroys each root object that is not kept; the slime
        // survives it and the hero does not.
        Host.Frame();
        Assert.True(map.Slime != null);
        Assert.True(map.Hero == null);
    }

    /// <summary>
    /// The Battle scene's builder fills these each time that scene loads, so MonsterTurn and the
    /// tests can reach the battle's animators.
    /// </summary>
    private static Animator hero, monster;

    /// <summary>
    /// The slime of the map scene comes into the battle in EnemyButtle; "House" is scene 0.
    /// </summary>
    private static Enemies StartBattle()
    {
        var map = MapScene.Build();
        var slime = map.Slime.GetComponent<Enemies>();
        // The slime is handed to the EnemyButtle asset, so the battle scene fights this very
        // object.
        Resources.Load<EnemyButtle>("Enemies/Buttle/EnemyButtle").SetEnemies(slime, map.Slime);
        // Without this, loading Battle would destroy the slime along with the map's other root
        // objects.
        Object.DontDestroyOnLoad(map.Slime);
        // Battle, registered second, becomes scene 1, and LoadScene below finds it by name.
        Host.RegisterScene("House", () => MapScene.Build());
        Host.RegisterScene("Battle", () =>
        {
            hero = Make("Hero").AddComponent<Animator>();
            monster = Make("Monster").AddComponent<Animator>();
            var battle = Make("Battle").AddComponent<GameKeyboards>().Set("animatorPlayer", hero).Set("animatorEnemy", monster)
                .Set("magicSlot", MagicSlots());
            hero.gameObject.AddComponent<PlayerClass>().Set("gameKeyboards", battle);
            monster.gameObject.AddComponent<EnemyClass>().Set("gameKeyboards", battle);
        });
        SceneManager.LoadScene("Battle");
        // The first frame carries out the load and runs the Battle builder; the second lets the
        // new battle objects run a frame before the test acts.
        Host.Frame();
        Host.Frame();
        return slime;
    }

    private static void MonsterTurn()
    {
        // The animation events are sent in the order the clips would fire them: the turn passes to
        // the monster, which must have set its Attack trigger, then come its strike, the end of
        // the strike and the hand-back to the hero.
        hero.gameObject.SendMessage("PerehodNaEnemy");
        Assert.True(monster.GetBool("Attack"));
        // The trigger is reset so that the next turn's check sees a freshly set trigger and not
        // this one.
        monster.ResetTrigger("Attack");
        monster.gameObject.SendMessage("AttackPlayer");
        monster.gameObject.SendMessage("AttackPlayerEnd");
        monster.gameObject.SendMessage("PerehodNaPlayer");
    }

    [Fact]
    public void BattleGoesTurnByTurnUntilTheMonsterFallsAndIsMarkedDefeated()
    {
        var slime = StartBattle();
        // With Attack 25, each hero hit should take 25 * (1 - Defense) from the slime; a Defense
        // of 0.2, for example, means 20 per hit, checked to three decimals.
        PlayerCharacter.Attack = 25;
        var slot = Find<Button>("Slot1");
        while (slime.Health > 0)
        {
            float slimeHealth = slime.Health, heroHealth = PlayerCharacter.Health;
            // On the hero's turn a press starts his attack and locks the spell slot until the
            // monster's turn is over.
            Host.PressMouseButton(0);
            Host.Frame();
            Assert.True(hero.GetBool("Attack"));
            Assert.False(slot.interactable);
            hero.ResetTrigger("Attack");
            hero.gameObject.SendMessage("AttackMonster");
            hero.gameObject.SendMessage("AttackMonsterEnd");
            Assert.Equal(slimeHealth - 25 * (1 - slime.Defense), slime.Health, 3);
            // A killing blow ends the loop before the monster can strike.
            if (slime.Health <= 0) break;

            // This press falls on the monster's turn and starts no hero attack.
            Host.PressMouseButton(0);
            Host.Frame();
            Assert.False(hero.GetBool("Attack"));
            MonsterTurn();
            // The slime's Attack is scaled by (1 - Defense); with Defense 0 the hero loses all of
            // it.
            Assert.Equal(heroHealth - slime.Attack * (1 - PlayerCharacter.Defense), PlayerCharacter.Health, 3);
            Assert.True(slot.interactable);
        }
        // The frame after the last hit carries out the load back to House.
        Host.Frame();

        Assert.Equal("House", SceneManager.GetActiveScene().name);
        Assert.Contains("Slime", PlayerCharacter.EnemyDefeated);
    }

    [Fact]
    public void HeroAtZeroHealthGoesHomeHealedAndTheMonsterIsNotDefeatedNorKept()
    {
        StartBattle();
        // At 0.1 health the slime's first strike is expected to end the hero, after his single hit
        // has left the slime alive.
        PlayerCharacter.Health = 0.1f;
        Host.PressMouseButton(0);
        Host.Frame();
        hero.gameObject.SendMessage("AttackMonster");
        hero.gameObject.SendMessage("AttackMonsterEnd");
        MonsterTurn();
        Host.Frame();

        Assert.Equal("House", SceneManager.GetActiveScene().name);
        // Back home, the hero's health is restored to 30.
        Assert.Equal(30, PlayerCharacter.Health);
        Assert.DoesNotContain("Slime", PlayerCharacter.EnemyDefeated);
        // Only the House map's own slime is left, because the slime kept for the fight is gone
        // after the hero's defeat.
        Assert.Single((Enemies[])Object.FindObjectsOfType(typeof(Enemies)));
    }
}
