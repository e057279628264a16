using UnityEngine;

//Класс для работы с атакой игрока
public class SwordAttack : MonoBehaviour
{
    /// <summary>
    /// Each of the three colliders is enabled by the matching Attack method and disabled only by
    /// StopAttack.
    /// </summary>
    [SerializeField] private Collider2D swordCollider;//Коллайдер по круглой траектории
    [SerializeField] private Collider2D swordColliderUp;//Коллайдер обрабатывающий атаку вверх
    [SerializeField] private Collider2D swordColliderDown;//Коллайдер обрабатывающий атаку вниз
    [SerializeField] private float knockBackForce = 15f;//Сила отдачи атаки для Монстра

    private Vector2 rightAttackOffset;//Позиция объекта, который будет подвижный (круглая зона атаки с коллайдером выше) и зеркально отображается
    /// <summary>
    /// Hits count only on objects in layer 6. Renumbering the layers in project settings stops all
    /// sword damage.
    /// </summary>
    private int ENEMYLAYER = 6;//Слой отвечает за монстров, чтобы нанести атаку

    /// <summary>
    /// Missing colliders only log a warning here. The Attack methods will still throw on them
    /// later.
    /// </summary>
    private void Start()
    {
        //Добавляем обработку, чтобы коллайдера не был отключен
        if (swordCollider == null)
        {
            Debug.LogWarning("Добавьте swordCollider");
        }

        if (swordColliderUp == null)
        {
            Debug.LogWarning("Добавьте swordColliderUp");
        }

        if (swordColliderDown == null)
        {
            Debug.LogWarning("Добавьте swordColliderDown");
        }

        //Для переключения между право/лево, будем сжимать позицию xyz на (-1)
        rightAttackOffset = transform.localPosition;

        //Изначально позиция объекта - стоя
        transform.localPosition = Vector3.zero;
    }

    //Атака происходит в правую сторону
    public void AttackRight()
    {
        swordCollider.enabled = true;

        transform.localPosition = rightAttackOffset;
    }

    //Атака происходит в левую сторону
    //Цель - умножение позиции xyz на (-1) и добавление его в offset позицию, чтобы 
    //сменить позицию в левую сторону
    public void AttackLeft()
    {
        swordCollider.enabled = true;
        // Mirrors only x, and z becomes 0. For example, an offset of (0.5, 0.2) would become
        // (-0.5, 0.2).
        transform.localPosition = new Vector3(rightAttackOffset.x * -1, rightAttackOffset.y);
    }

    //Атака происходит вверх
    public void AttackUp()
    {
        swordColliderUp.enabled = true;
    }

    //Атака происходит вниз
    public void AttackDown()
    {
        swordColliderDown.enabled = true;
    }

    //Остановка атаки происходит всех направлениях
    public void StopAttack()
    {
        swordCollider.enabled = false;
        swordColliderUp.enabled = false;
        swordColliderDown.enabled = false;
    }

    //Обработка атаки с монстром
    private void OnTriggerEnter2D(Collider2D col)
    {
        //Если не монстра, то не нужно обрабатывать события
        if (col.gameObject.layer != ENEMYLAYER)
        {
            return;
        }

        //Получаем интерфейс монстра и передаем данные атаки, 
        //и подбрасывает монстра от атаки в определенную сторону
        IObjectSpecificationsMonster enemy = col.GetComponent<IObjectSpecificationsMonster>();
        if (enemy != null)
        {
            //Направление позиции объекта атаки
            Vector3 attackDir = transform.parent.position;

            //Отталкиваем в нужную сторону нанося силу урона
            Vector2 knockBackForceFin = (Vector2)(col.transform.position - attackDir).normalized * knockBackForce;

            enemy.OnHit(PlayerCharacter.Attack, knockBackForceFin);
        }


    }
}
