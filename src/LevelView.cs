/*
 * Drives the level HUD: text fields and a fill bar. ClickButtonExp stores an exp amount and raises
 * the static animation flag. The next Update clears the flag, spawns a floating "+ N exp" label
 * and calls AddExp on the stored Level. After a pause, Update moves the label up and fades it out,
 * then destroys it. Text and bar refresh from LevelAnimation events. SetLevelSystem must come
 * before SetLevelAnimation, since SetLevel reads thresholds from the Level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LevelView : MonoBehaviour
{
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI txtExp;
    public TextMeshProUGUI txtExpMax;
    public Image expBarImg;

    private Level levelSystem;
    private LevelAnimation levelAnimation;

    /// <summary>
    /// True while a floating label is on screen; blocks new clicks and drives the fade.
    /// </summary>
    private bool isTextExp;

    public float timeToExp = 0.5f;
    public float speed = 50f;
    public Vector3 direction = new Vector3(0, 1, 0);

    [SerializeField]
    private GameObject canvasTextExp;

    [SerializeField]
    private TextMeshProUGUI objTextLvlExp;

    private TextMeshProUGUI textExp;

    private float timeElapsed;

    private float timeElapsedPause;
    /// <summary>
    /// Seconds the label stays still before it starts rising and fading.
    /// </summary>
    private float timePause = 0.5f;
    private void Start()
    {
        txtExp.text = PlayerCharacter.Exp.ToString();
    }

    private void Update()
    {
        if (PlayerCharacter.GetExpAnimation())
        {
            PlayerCharacter.SetExpAnimation(false);
            textExp = Instantiate(objTextLvlExp, canvasTextExp.transform.position, Quaternion.identity, canvasTextExp.transform);
            textExp.text = string.Format("+ {0} exp", PlayerCharacter.ExpUpgrade);
            // AddExp reads ExpUpgrade, so the amount set in ClickButtonExp must stay unchanged
            // until this frame.
            levelSystem.AddExp();
            isTextExp = true;
        }

        if (isTextExp)
        {
            timeElapsedPause += Time.deltaTime;
            if (timeElapsedPause > timePause)
            {
                timeElapsed += Time.deltaTime;
                textExp.GetComponent<RectTransform>().localPosition += direction * speed * Time.deltaTime;
                // Alpha falls linearly from 1 to 0 over timeToExp; with 0.5 s, 0.25 s into the
                // fade gives alpha 0.5.
                textExp.color = new Color(textExp.color.r, textExp.color.g, textExp.color.b, 1 - (timeElapsed / timeToExp));
                if (timeElapsed > timeToExp)
                {
                    // Both timers reset so the next label starts with the same pause.
                    timeElapsed = 0;
                    timeElapsedPause = 0;
                    Destroy(textExp.gameObject);
                    isTextExp = false;
                }
            }
        }
    }

    public void ClickButtonExp(int exp)
    {
        // Clicks are ignored while a label is still animating.
        if (isTextExp)
        {
            return;
        }
        PlayerCharacter.ExpUpgrade = exp;
        PlayerCharacter.SetExpAnimation(true);
    }

    private void SetExpBarSize(float expNormalized)
    {
        expBarImg.fillAmount = expNormalized;
    }

    private void SetLevel(int level)
    {
        // Level is zero-based internally but shown one-based: level 0 displays 1.
        levelText.text = (level + 1).ToString();

        // Shows the exp needed for the current level, taken from the table in Level.
        txtExpMax.text = levelSystem.GetExpToNextLevel(level).ToString();
    }

    public void SetLevelSystem(Level levelSystem)
    {
        this.levelSystem = levelSystem;
    }

    public void SetLevelAnimation(LevelAnimation levelAnimation)
    {
        this.levelAnimation = levelAnimation;
        SetLevel(levelAnimation.GetLevel());
        SetExpBarSize(levelAnimation.GetExpNormalize());
        // Subscriptions follow the initial draw, so later changes come only through these events.
        levelAnimation.OnExperienceChanged += LevelAnimation_OnExperienceChanged;
        levelAnimation.OnLevelChanged += LevelAnimation_OnLevelChanged;
    }

    private void LevelAnimation_OnLevelChanged(object sender, System.EventArgs e)
    {
        SetLevel(levelAnimation.GetLevel());
    }

    private void LevelAnimation_OnExperienceChanged(object sender, System.EventArgs e)
    {
        txtExp.text = levelAnimation.GetExp().ToString();
        SetExpBarSize(levelAnimation.GetExpNormalize());
    }
}
