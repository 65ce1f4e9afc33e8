using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A campaign fight: the enemy, the scene and camera point it is fought at, which panels the fight
/// shows, its prizes and music. Its place in the map tree (id, parent, unlock rule, first-win
/// prizes) comes from BaseLevelStructure.
/// </summary>
[System.Serializable]
public class Level : BaseLevelStructure
{
    public string enemyName = string.Empty;

    /// <summary>
    /// The scene the fight is loaded in, and the camera point inside it.
    /// </summary>
    public string sceneName = string.Empty;
    public string pointName = string.Empty;

    /// <summary>
    /// Fight length in seconds (10 to 200 in the location settings).
    /// </summary>
    public int fightTime = 60;
    /// <summary>
    /// How the fight ends: by health only, or also by fightTime (Default: the fight tuning decides).
    /// </summary>
    public FightMode fightMode;

    /// <summary>
    /// Multiplyer of the damage in this level's fight, and of the recovery offered after a loss
    /// (life given, price asked, time left to decide).
    /// </summary>
    public float damKoef = 1f;
    public float recoverLifeMultiplyer = 1f;
    public float recoverPriceMultiplyer = 1f;
    public float recoverTimeMultiplyer = 1f;

    public bool isTest;
    public bool isBoss;
    public bool isBonuslevel;

    /// <summary>
    /// The panels shown before the fight (BF), in it (IF) and after it (AF).
    /// </summary>
    public bool useBFPanel = true;
    public bool useAFPanel = true;
    public bool useRecoveryPanel = true;
    public bool useWinPanel = true;
    public bool useLoosePanel = true;
    public bool useAFRecommendationsPanel = true;
    public bool useBFRecommendationsPanel = true;
    public bool useIFRecommendationsPanel = true;
    public bool useLifebars = true;
    public bool useEnemyLifebar = true;
    public bool useProfileLifebar = true;
    public bool useExitToMMButton = true;
    public bool backToMMAfterWin;

    /// <summary>
    /// Prizes of every win after the first one; winPrizes are given for the first.
    /// </summary>
    public List<Prize> secondWinPrizes = new List<Prize>();
    public bool giveSecWinPrizes = true;
    public bool giveLoosePrizes = true;

    /// <summary>
    /// What the first win does besides the prizes: lets the player leave the tournament for its
    /// parent, ends the lite version, shows the end of the game.
    /// </summary>
    public bool afterFirstWinSetPossibleBackToParent;
    public bool after1stWinLiteVersionFinished;
    public bool after1stWinShowTheEnd;

    /// <summary>
    /// The playlist for each moment of the fight; a moment without a preset keeps the music.
    /// </summary>
    public List<AudioPreset> audioPresets = new List<AudioPreset>();

    public Level()
    {
    }

    /// <summary>
    /// A copy to change without touching the campaign's level: same id and parent, own lists.
    /// </summary>
    public Level(Level level)
    {
        parentID = level.parentID;
        name = level.name;
        id = level.id;
        description = level.description;
        isNew = level.isNew;
        autoUnlockRules = level.autoUnlockRules;
        map2DPointSameAsParent = level.map2DPointSameAsParent;
        map2DPointName = level.map2DPointName;
        mlPointSameAsParent = level.mlPointSameAsParent;
        mlPointName = level.mlPointName;
        unlockRule = new LevelUnlockRule(level.unlockRule);
        winPrizes = new List<Prize>(level.winPrizes);
        wearPrises = level.wearPrises;
        hideWhenLocked = level.hideWhenLocked;
        hideAfterDefeat = level.hideAfterDefeat;
        autorunOnSelect = level.autorunOnSelect;
        locked = level.locked;
        giveWinPrizes = level.giveWinPrizes;
        parent = level.parent;

        enemyName = level.enemyName;
        sceneName = level.sceneName;
        pointName = level.pointName;
        fightTime = level.fightTime;
        fightMode = level.fightMode;
        damKoef = level.damKoef;
        recoverLifeMultiplyer = level.recoverLifeMultiplyer;
        recoverPriceMultiplyer = level.recoverPriceMultiplyer;
        recoverTimeMultiplyer = level.recoverTimeMultiplyer;
        isTest = level.isTest;
        isBoss = level.isBoss;
        isBonuslevel = level.isBonuslevel;
        useBFPanel = level.useBFPanel;
        useAFPanel = level.useAFPanel;
        useRecoveryPanel = level.useRecoveryPanel;
        useWinPanel = level.useWinPanel;
        useLoosePanel = level.useLoosePanel;
        useAFRecommendationsPanel = level.useAFRecommendationsPanel;
        useBFRecommendationsPanel = level.useBFRecommendationsPanel;
        useIFRecommendationsPanel = level.useIFRecommendationsPanel;
        useLifebars = level.useLifebars;
        useEnemyLifebar = level.useEnemyLifebar;
        useProfileLifebar = level.useProfileLifebar;
        useExitToMMButton = level.useExitToMMButton;
        backToMMAfterWin = level.backToMMAfterWin;
        secondWinPrizes = new List<Prize>(level.secondWinPrizes);
        giveSecWinPrizes = level.giveSecWinPrizes;
        giveLoosePrizes = level.giveLoosePrizes;
        afterFirstWinSetPossibleBackToParent = level.afterFirstWinSetPossibleBackToParent;
        after1stWinLiteVersionFinished = level.after1stWinLiteVersionFinished;
        after1stWinShowTheEnd = level.after1stWinShowTheEnd;
        audioPresets = new List<AudioPreset>(level.audioPresets);
    }

    public string GetFightSceneName()
    {
        return sceneName;
    }

    public string GetFightPointName()
    {
        return pointName;
    }

    /// <summary>
    /// The level's preset for that moment of the fight, or null when it has none.
    /// </summary>
    public AudioPreset GetPlaylistByType(LevelAudioEditor.AudioType type)
    {
        return audioPresets.FirstOrDefault(a => a.type == type);
    }

    /// <summary>
    /// Runs once, on the first win (from BaseProgressElement.PassLevel): a level that hides after
    /// defeat leaves the selected profile's map now that it is passed.
    /// </summary>
    public void WinActions()
    {
        if (hideAfterDefeat)
        {
            BaseProgressElement progress = GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(id);
            if (progress != null)
            {
                progress.hideWhenClean = true;
            }
        }
    }
}
