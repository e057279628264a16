using UnityEngine;

//Класс для навигации между окнами Игра и Настройки
public class ClickSetting : MonoBehaviour
{
    [Header("Игра")]
    [SerializeField]
    private Canvas game;

    [Header("Настройки")]
    [SerializeField]
    private Canvas settings;

    //Метод, чтобы перейти из игры в настройки
    public void OpenSettings()
    {
        game.gameObject.SetActive(false);
        settings.gameObject.SetActive(true);
    }

    //Метод, чтобы перейти из настроек в игру
    public void CloseSettings()
    {
        game.gameObject.SetActive(true);
        settings.gameObject.SetActive(false);
    }
}
