using UnityEngine.UI;

/// <summary>
/// Shows the score and the best score; its buttons (SceneButton) restart or leave.
/// </summary>
public class GameOverPanel : Panel
{
    public Text scoreText;
    public Text bestScoreText;

    protected override void Awake()
    {
        base.Awake();
        scoreText.text = DataManager.instance.score.Value.ToString();
        bestScoreText.text = DataManager.instance.bestScore.Value.ToString();
    }
}
