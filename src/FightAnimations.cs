using UnityEngine;

/// <summary>
/// The test fight's animation panel: it shows the set each fighter plays now and can stop the
/// fight through the fight test editor.
/// </summary>
public class FightAnimations : MonoBehaviour
{
    public static FightAnimations runtime;

    /// <summary>
    /// The fight test editor, which hands itself over in its Awake (wired by code, not by the scene).
    /// </summary>
    [System.NonSerialized]
    public FightTestEditor fte;

    public UILabel playerSetLabel;
    public UILabel enemySetLabel;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// When this panel woke after the editor, the editor found no panel to hand itself to, so the
    /// panel takes the editor here, once every Awake has run.
    /// </summary>
    void Start()
    {
        if (fte == null)
        {
            fte = FightTestEditor.runtime;
        }
    }

    /// <summary>
    /// Opens the panel for a new test fight, with no set shown yet.
    /// </summary>
    public void Enable()
    {
        gameObject.SetActive(true);
        playerSetLabel.text = string.Empty;
        enemySetLabel.text = string.Empty;
    }

    public void CheckPlayerSet(string setName)
    {
        playerSetLabel.text = setName;
    }

    public void CheckEnemySet(string setName)
    {
        enemySetLabel.text = setName;
    }

    /// <summary>
    /// Stops the running fight (FightTestEditor.StopGP).
    /// </summary>
    public void StopGP()
    {
        fte.StopGP();
    }
}
