using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using System.Collections;

//Класс для работы с загрузкой сцены
public class SceneLoading : MonoBehaviour
{
    [Header("Загружаемая сцена")]
    //Id загружаемой сцены
    public int sceneID;

    //Объект круглой шкалы прогресса
    public Image loadingtImg;

    //Объект текстового поля, чтобы отобразить значение прогресса в текстовом варианте
    public TextMeshProUGUI progressText;

    //При включении сцены
    public void Awake()
    {
        //Воспроизведение загрузки сцены
        StartCoroutine(AsyncLoad());

        //Возвращаем к дефолтному значению
        Time.timeScale = 1;
    }

    //Скрипт загрузки сцены
    IEnumerator AsyncLoad()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneID);

        while (!operation.isDone)
        {
            //Рассчитать значение прогресса
            float progress = operation.progress / 0.99f + 0.01f;

            //Для загрузки круглой шкалы укажем вычисленное значение
            loadingtImg.fillAmount = progress;

            //Будем время от времени проверять состояние прогресса
            Debug.Log(progress);

            //Выводим текст с учетом вычисления
            progressText.text = string.Format("{0:0}%", progress * 100);

            //В корутинах всегда должна быть yield. В данном случае она возвращает нам значение null.
            yield return null;
        }
    }
}
