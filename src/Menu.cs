using Assets.Characters.Player;
using UnityEngine;
using UnityEngine.SceneManagement;

//Класс для работы с меню паузы
public class Menu : MonoBehaviour
{
    //Логическое значение, которое обозначает в паузе игра или нет
    public static bool GameIsPaused = false;

    //Окно меню
    public GameObject pauseMenuUI;

    //Экземпляр для программной сериализации данных
    private DataPlayerSerializer dataPlayerSerializer;

    //При клике по кнопке на паузу
    public void MenuClick()
    {
        if (GameIsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }
    //Возвращаемся к игре
    void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    //Игра пауза
    void Pause()
    {
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    //Нажатие на кнопку на загрузку, но на данный момент отсутствует функционал
    public void Load()
    {
        Debug.Log("Load...");
    }

    //Метод, который выводит на главную сцену и сохраняет изменения сериализованных данных
    public void QuitScene() 
    {
        //Экземпляр сериализации данных
        dataPlayerSerializer = new DataPlayerSerializer();

        //Получаем объект игрока
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        //И записываем позицию игрока в лист
        dataPlayerSerializer.InitPositionPlayer(player.transform.position.x, player.transform.position.y, player.transform.position.z);

        //Коммитим изменения, созданные выше, в сериализованные данные игрока в классе DataPlayerSerializer
        dataPlayerSerializer.SaveChanges();

        //Сохранить сериализованные данные игрока на устройство
        BinarySerializer.SerializePlayer(dataPlayerSerializer);

        //Получение информации по всем мобам
        EnemyInfo[] allEnemies = Resources.LoadAll<EnemyInfo>("Enemies/Enemies_all");

        //экземпляр сериализации данных мобов
        DataEnemySerialized data = new DataEnemySerialized();

        //Записать данные на основе allEnemies в текущий лист
        data.SaveChanges(allEnemies);

        //Сохранить сериализованные данные евнимов на устройство
        BinarySerializer.SerializeEnemy(data);

        //Снимаем паузу, чтобы следующая сцена не была заморожена
        Resume();

        //Выход к сцене с индексом 0 (старовая)
        SceneManager.LoadScene(0);
    }
}
