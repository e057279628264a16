using Assets.BinarySerializer.ModelsSave;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Класс для работы с настройками графики
public class GraphicGame : MonoBehaviour
{
    [Header("Раскрывающийся список разрешения экрана")]
    [SerializeField]
    private Dropdown resolutionDropdown;

    [Header("Раскрывающийся список качество графики")]
    [SerializeField]
    private Dropdown qualityDropdown;

    //Список разрешений, который установлен в настройках "Сборки" юнити
    private Resolution[] resolutions;

    //Класс со сериализованными данными настройки графики
    private static DataGraphicsSerializer dataGraphicsSerializer;

    /// <summary>
    /// Метод установки начальных значений существующих сохранений графики
    /// </summary>
    private void Start()
    {
        //Десериализация значений
        dataGraphicsSerializer = BinarySerializer.DeserializeGraphics();

        resolutionDropdown.ClearOptions();//Очищаем возможные имена
        List<string> options = new List<string>();

        //Доступные экранные ресурсы
        resolutions = Screen.resolutions;

        // Для интерпретации

        // width — количество пикселей, отображаемых по горизонтали.
        // height — количество пикселей, которое отображается вертикально.
        // refreshRate — частота обновления экрана в герцах.

        // индекс разрешения, совпадающего с текущим, 
        // чтобы "сдвинуть" дефолтный индекс на найденный результат
        int currentResolutionIndex = 0;

        //Проход по всем разрешениям в прошитой сборке и их запись в List<>, чтобы выывести 
        //в визуале юнити (раскрывающийся список)
        for (int i = 0; i < resolutions.Length; i++)
        {
            //Текст с нужными показаниями разрешений
            string option = resolutions[i].width + "x" + resolutions[i].height + " " + resolutions[i].refreshRate + "Hz";
            Debug.Log(option);//Вывод для информации

            //Добавим текст записанный
            options.Add(option);


            //Записываем позицию, если текущее разрешение (чтобы поставить на уже найденную позицию разрешения игры)
            if (resolutions[i].width == Screen.currentResolution.width &&
                resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

        //Добавление в выпадающий список
        resolutionDropdown.AddOptions(options);
        resolutionDropdown.RefreshShownValue();//Обновление значений после добавления в выпадающий список

        // Runs after the options are added, because setting a dropdown value beyond its option
        // count would be clamped.
        LoadSettings(currentResolutionIndex);

    }

    /// <summary>
    /// Метод для получения начальных значений или дефолтных
    /// </summary>
    /// <param name="currentResolutionIndex">Индекс найденного возможного разрешения игры, для отображения начального состояния</param>
    void LoadSettings(int currentResolutionIndex)
    {
        //Отображение индекса, текущих значений самого оъекта сериализации
        Debug.Log($"Загрузка начальной сцены: index={currentResolutionIndex} и data{dataGraphicsSerializer}");

        //Если существующих файлов сериализации не существует
        if (dataGraphicsSerializer == null)
        {
            //Установить в найденное значение значением по умолчанию
            resolutionDropdown.value = currentResolutionIndex;

            //Середина качества графики (3 в настройке)
            qualityDropdown.value = 2;

            //Делаем весь экран во фулл экран
            Screen.fullScreen = true;

            return;
        }

        //Отображение существующих последних данных, которые можно было получить из списка
        Debug.Log($"{dataGraphicsSerializer.ResolutionIndex} и {dataGraphicsSerializer.QualityIndex} и {dataGraphicsSerializer.IsFullScreen}");

        //Установка последних данных, которые были найдены
        resolutionDropdown.value = dataGraphicsSerializer.ResolutionIndex;//Получение разрешения
        qualityDropdown.value = dataGraphicsSerializer.QualityIndex;//Получение качества картинки
        Screen.fullScreen = dataGraphicsSerializer.IsFullScreen;//Показать полноэкранный режим
    }

    /// <summary>
    /// Метод записи полноэкранного режима
    /// </summary>
    /// <param name="isFullScreen"></param>
    public void SetFullScreen(bool isFullScreen)
    {
        Screen.fullScreen = isFullScreen;
    }

    /// <summary>
    /// Метод записи разрешения
    /// </summary>
    /// <param name="resolutionIndex">Индекс разрешения</param>
    public void SetResolution(int resolutionIndex)
    {
        // Throws if the index is outside the resolutions array. The index comes from the dropdown,
        // which is built from the same array.
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }

    /// <summary>
    /// Метод записи качества графики
    /// </summary>
    /// <param name="qualityIndex">Индекс качества</param>
    public void SetQuality(int qualityIndex)
    {
        // Expects the dropdown's order to match the order of the project's quality levels.
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    /// <summary>
    /// Метод для сохранения текущих настроек
    /// </summary>
    public void SaveGraphics()
    {
        Debug.Log("Сохранение графики");

        // Создаем экземпляр для сериализации
        dataGraphicsSerializer = new DataGraphicsSerializer();

        //Заполняем классы, потом передаем на сериализацию
        dataGraphicsSerializer.ResolutionIndex = resolutionDropdown.value;
        dataGraphicsSerializer.QualityIndex = qualityDropdown.value;
        dataGraphicsSerializer.IsFullScreen = Screen.fullScreen;

        //Сериализация класса с данными на устройство
        BinarySerializer.SerializeGraphics(dataGraphicsSerializer);

    }
}
