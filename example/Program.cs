// The engine's part: loads the map scene, then runs frames and physics steps with the player's
// input and the animation events, and prints what the scripts report.
using System;
using System.IO;
using UnityEngine;

// When the variable is unset it is pointed at a temporary folder, so Application.dataPath reads it
// and saves land there.
if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_PATH")))
{
    Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-example"));
}
// A saved game in which the slime carries loot: three slime gels and a crystal.
var saved = new DataEnemySerialized();
saved.EnemiesAll.Add(new DataEnemySerialized.DataEnemy
{
    PrefabName = "Slime", Name = "Семен(Слизь)", Attack = 0.5f, Defense = 0.03f, Health = 60, HealthMax = 60,
    Speed = 0.2f, Intellect = 0.2f, Lucky = 2, Exp = 15, X = 2, ItemCountData = { (1, 3), (5, 1) },
});
// The saved enemy is written to disk before the scene is built and its Awake methods run.
BinarySerializer.SerializeEnemy(saved);
File.Delete(Path.Combine(Application.dataPath, "C199DEFEE8944EA88CFA66F876D5C7CF.dll2"));

// These two scenes have no builder, so loading Menu (index 0) or House (index 1) gives an empty
// scene.
Host.RegisterScene("Menu", null);
Host.RegisterScene("House", null);
MapScene map = MapScene.Build();
Enemies slime = map.Slime.GetComponent<Enemies>();
// This first frame runs every Start before any input is given.
Host.Frame();

Console.WriteLine("-- The hero walks right, then up into the wall");
Host.SetAxis("Horizontal", 1);
// Each pass runs one physics step with the axis held, then one frame.
for (int i = 0; i < 25; i++)
{
    Host.PhysicsStep();
    Host.Frame();
}
Console.WriteLine($"hero at {map.Hero.transform.position}, walk speed {map.Player.animator.GetFloat("Speed")}");
Host.SetAxis("Horizontal", 0);
Host.SetAxis("Vertical", 1);
Host.PhysicsStep();
Host.SetAxis("Vertical", 0);
Console.WriteLine($"hero at {map.Hero.transform.position}, walk speed {map.Player.animator.GetFloat("Speed")}");

Console.WriteLine("-- The slime sees the hero and touches it");
// The trigger and collision messages are sent by hand, with the hero's collider as the argument.
map.Slime.transform.Find("DetectionZone").gameObject.SendMessage("OnTriggerEnter2D", map.Hero.GetComponent<BoxCollider2D>());
Host.PhysicsStep();
map.Slime.SendMessage("OnCollisionStay2D", new Collision2D(map.Hero.GetComponent<BoxCollider2D>()));
Console.WriteLine($"hero health {PlayerCharacter.Health} of {PlayerCharacter.HealthMax}");

Console.WriteLine("-- The hero swings the sword until the slime dies");
// Each pass clicks for one frame, then sends the animation events and the sword's trigger hit by
// hand. The loop ends once the slime's health is 0 or below.
while (slime.Health > 0)
{
    Host.PressMouseButton(0);
    Host.Frame();
    map.Hero.SendMessage("SwordAttack");
    map.Sword.SendMessage("OnTriggerEnter2D", map.Slime.GetComponent<BoxCollider2D>());
    map.Hero.SendMessage("EndSwordAttack");
    Host.PhysicsStep();
}
Console.WriteLine($"slime {slime.Name}: health {slime.Health}, dead {map.Slime.GetComponent<Animator>().GetBool("IsDead")}");
// The death animation event is also sent by hand.
map.Slime.SendMessage("Dead");
Host.Frame();

Console.WriteLine("-- The hero picks up the loot");
foreach (ItemWorld loot in (ItemWorld[])UnityEngine.Object.FindObjectsOfType(typeof(ItemWorld)))
{
    map.ZoneItem.gameObject.SendMessage("OnTriggerEnter2D", loot.GetComponent<BoxCollider2D>());
}
Host.Frame();
// Each pass presses F for one frame, then sends the exit message for the loot that was first in
// the zone.
while (map.ZoneItem.isItemWorldEnter())
{
    BoxCollider2D first = map.ZoneItem.GetItemWorld().GetComponent<BoxCollider2D>();
    Host.PressKey(KeyCode.F);
    Host.Frame();
    map.ZoneItem.gameObject.SendMessage("OnTriggerExit2D", first);
    Host.Frame();
}
// These are the hero's 20 slots, the list MapScene gave the chest list as its inventory. Only
// slots with a count are printed.
foreach (ItemInventoryInfo slot in map.ChestList.Inventorys.InventoryList)
{
    if (slot.Count > 0) Console.WriteLine($"inventory: {slot.ItemObject.Name} x{slot.Count}");
}
Console.WriteLine($"hero at {map.Hero.transform.position}, health {PlayerCharacter.Health}, monsters defeated: {string.Join(", ", PlayerCharacter.EnemyDefeated)}");
