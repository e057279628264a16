/*
 * Plain snapshot of the player's stats. GetPlayer returns a new Player with values copied from the
 * static PlayerCharacter. These are value-type fields, so later changes on either side don't
 * affect the other.
 */
using UnityEngine;

public class Player
{
    private float attack;
    private float defense;
    private float speed;
    private int mana;
    private float intellect;
    private float lucky;
    private float ratio;

    public Player GetPlayer()
    {
        return new Player
        {
            attack = PlayerCharacter.Attack,
            defense = PlayerCharacter.Defense,
            speed = PlayerCharacter.Speed,
            mana = PlayerCharacter.Mana,
            intellect = PlayerCharacter.Intellect,
            lucky = PlayerCharacter.Lucky,
            ratio = PlayerCharacter.Ratio
        };
    }

    public float Attack { get => attack; set => attack = value; }
    public float Defense { get => defense; set => defense = value; }
    public float Speed { get => speed; }
    /// <summary>
    /// Speed, Intellect and Lucky are read-only; their Set-prefixed twins give write access to the
    /// same fields.
    /// </summary>
    public float SetSpeed { get => speed; set => speed = value; }
    public int Mana { get => mana; set => mana = value; }
    public float Intellect { get => intellect; }
    public float SetIntellect { get => intellect; set => intellect = value; }
    public float Lucky { get => lucky; }
    public float SetLucky { get => lucky; set => lucky = value; }
    public float Ratio { get => ratio; set => ratio = value; }
}
