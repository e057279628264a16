using UnityEngine;
using UnityEngine.Rendering;

//Класс отвечает за обработку коллайдера для данного здания
public class HouseCollider : MonoBehaviour
{
    private SortingGroup sortingGroup;//Компонент отображения данного здания

    void Start()
    {
        sortingGroup = GetComponent<SortingGroup>();

        if (sortingGroup == null)
        {
            sortingGroup = gameObject.AddComponent<SortingGroup>();
        }
    }

    //При входе игрока в определенную зону
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //корректировка параметра "орядок отображения у ланеуроного отображения"
        //чтобы можно было зайти за дом в целом
        sortingGroup.sortingOrder = 1;
    }

    //При выходе игрока из определенную зону
    private void OnTriggerExit2D(Collider2D collision)
    {
        //корректировка параметра "орядок отображения у ланеуроного отображения"
        //чтобы нельзя было зайти за дом в целом, так как персонаж проходит через 
        // объект
        sortingGroup.sortingOrder = 0;
    }
}
