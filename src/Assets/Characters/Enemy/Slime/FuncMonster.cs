/*
 * Handles a monster's death by destroying the whole GameObject this component is attached to.
 */
using UnityEngine;

namespace Assets.Characters.Enemy.Slime
{
    public class FuncMonster : MonoBehaviour, IFuncMonster
    {
        public void Dead()
        {
            Destroy(gameObject);
        }
    }
}
