using UnityEngine.UI;

/// <summary>
/// Shows the current level with its best score and stars; next goes to the next unlocked level.
/// </summary>
public class LevelCompletePanel : Panel
{
    public Text levelText;
    public Text scoreText;
    public Text starsText;
    public Button nextButton;

    protected override void Awake()
    {
        base.Awake();
        LevelManager levels = LevelManager.instance;
        levelText.text = (levels.currentLevel + 1).ToString();
        scoreText.text = levels.GetScoreOfCurrentLevel().ToString();
        starsText.text = levels.GetStarsOfCurrentLevel().ToString();
        nextButton.gameObject.SetActive(levels.hasNextLevel);
        nextButton.onClick.AddListener(Next);
    }

    private void Next()
    {
        if (LevelManager.instance.NextLevel())
        {
            Close();
            SceneManager.instance.ReloadScene();
        }
    }
}
