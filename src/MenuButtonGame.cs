using UnityEngine;

/// <summary>
/// Main menu buttons. Play only shows the loading canvas, and SceneLoading's Awake then starts the
/// load.
/// </summary>
public class MenuButtonGame : MonoBehaviour
{
    [SerializeField]
    private Canvas LoadSceneCanvas;

    /// <summary>
    /// Метод закрытия игры
    /// </summary>
    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Метод затемнения игры и активации сцены загрузки
    /// </summary>
    public void Play()
    {
        // With no canvas assigned, Play does nothing.
        if (LoadSceneCanvas == null) { return; }
        LoadSceneCanvas.gameObject.SetActive(true);
    }
}
