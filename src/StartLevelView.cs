/*
 * Creates one Level and a LevelAnimation over it and hands them to the view and the player
 * controller, passing the Level first because the view needs it.
 */
using Assets.Characters;
using UnityEngine;

public class StartLevelView : MonoBehaviour
{
    [SerializeField]
    public LevelView levelView;

    [SerializeField]
    public PlayerController playerController;

    private void Start()
    {
        Level level = new Level();
        levelView.SetLevelSystem(level);

        LevelAnimation levelAnimation = new LevelAnimation(level);
        levelView.SetLevelAnimation(levelAnimation);

        playerController.SetLevelSystemAnimation(levelAnimation);
    }
}
