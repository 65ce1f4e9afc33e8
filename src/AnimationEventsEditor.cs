using UnityEngine;

/// <summary>
/// The animation events editor of the menu scene. While it is open, sets play without the stance
/// check, the fight's event log is shown in its debug label, and a set of the character it edits
/// (the enemy's when isEnemy, else the player's) can be replayed each time it ends.
/// </summary>
public class AnimationEventsEditor : MonoBehaviour
{
    public static AnimationEventsEditor runtime;

    /// <summary>
    /// True while the editor is open.
    /// </summary>
    public static bool isActive = false;

    public bool isEnabled = false;
    public bool isEnemy = false;
    public bool isAnimationLooped = false;

    /// <summary>
    /// Set when the databases were downloaded again, so the editor's lists are out of date.
    /// </summary>
    public bool needToRefill = false;

    /// <summary>
    /// Where the fight's event log is written (see AnimationEvents.WriteLog).
    /// </summary>
    public UILabel debug;

    void Awake()
    {
        runtime = this;
    }

    void OnEnable()
    {
        isActive = true;
        isEnabled = true;
    }

    void OnDisable()
    {
        isActive = false;
        isEnabled = false;
    }

    public void AddLog(string logStr)
    {
        debug.text += logStr + "\n";
    }

    /// <summary>
    /// Called instead of the character's own choice when a set of the edited character ends while
    /// looping is on: the set that just ended (PlayAnimSet.prevSet) starts again.
    /// </summary>
    public void SetEnded()
    {
        PlayAnimSet anim = EditedCharacter.playSet;
        if (anim.prevSet != null)
        {
            anim.CurrentSet = anim.prevSet;
        }
    }

    /// <summary>
    /// After loading, puts the gameplay's slow motion (GameplayController.gameplaySpeed while
    /// slowMoEnabled, else normal speed) on both characters of the menu.
    /// </summary>
    public void InitSlowmo()
    {
        float speed = GameplayController.runtime.slowMoEnabled ? GameplayController.runtime.gameplaySpeed : 1f;
        SetSlowmo(MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>(), speed);
        SetSlowmo(MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>(), speed);
    }

    void SetSlowmo(CharacterLoader loader, float speed)
    {
        if (loader.playSet != null)
        {
            loader.playSet.SlowMoModifyer = speed;
        }
    }

    CharacterLoader EditedCharacter
    {
        get
        {
            Transform character = isEnemy ? MenuControllerEditor.runtime.playEnemy_CL : MenuControllerEditor.runtime.playProfile_CL;
            return character.GetComponent<CharacterLoader>();
        }
    }
}
