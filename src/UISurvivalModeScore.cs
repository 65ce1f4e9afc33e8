using UnityEngine;

/// <summary>
/// Shows the survival run's score and high score on the fight screen, as ScoreController updates
/// them; the labels come on with the first update of a run.
/// </summary>
public class UISurvivalModeScore : MonoBehaviour
{
    [SerializeField]
    private UILabel m_scoreLabel;
    [SerializeField]
    private UILabel m_highScoreLabel;

    private ScoreController m_scoreController;

    private void Start()
    {
        m_scoreController = SingletonGameObject<ScoreController>.Instance;
        m_scoreController.EventSurvivalModeScoreUpdated += OnSurvivalModeScoreUpdated;
    }

    private void OnDestroy()
    {
        if (m_scoreController != null)
        {
            m_scoreController.EventSurvivalModeScoreUpdated -= OnSurvivalModeScoreUpdated;
        }
    }

    private void OnSurvivalModeScoreUpdated(int score, int highScore)
    {
        m_scoreLabel.gameObject.SetActive(true);
        m_highScoreLabel.gameObject.SetActive(true);
        m_scoreLabel.text = score.ToString();
        m_highScoreLabel.text = highScore.ToString();
    }
}
