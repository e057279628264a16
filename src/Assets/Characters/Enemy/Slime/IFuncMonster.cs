/*
 * Declares the single death call that monster components such as FuncMonster implement.
 */
namespace Assets.Characters.Enemy.Slime
{
    public interface IFuncMonster
    {
        void Dead();
    }
}
