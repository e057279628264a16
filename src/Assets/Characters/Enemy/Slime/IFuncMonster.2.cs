namespace Assets.Characters.Enemy.Slime
{
    /// <summary>
    /// Monster death hook.
    /// </summary>
    public interface IFuncMonster
    {
        public void Dead();
    }
}
