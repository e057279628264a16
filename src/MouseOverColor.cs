using TMPro;
using UnityEngine;

//Класс отвечает за выделение текста при наведении мыши на объекте
public class MouseOverColor : MonoBehaviour
{
    private TextMeshProUGUI text;
    private void Start()
    {
        //Получаем ссылку на TextMeshProUGUI
        text = GetComponent<TextMeshProUGUI>();
    }

    //Событие наведения мышки на текст
    public void OnMouseEnter()
    {
        //изменяем цвет на любой выбранный
        text.color = new Color(78f / 255f, 181f / 255f, 243f / 255f, 255f / 255f);
    }

    //Событие снятия с текста
    public void OnMouseExit()
    {
        //Обратно находим его в восстановлении дефолтного значения
        text.color = Color.white;
    }
}
