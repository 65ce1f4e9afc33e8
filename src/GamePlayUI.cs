/*
 * Registers itself with GameplayController on Awake and holds the links to the fight screens,
 * toggles and windows. PrepareFight logs and then initializes the input and output modules that
 * are assigned.
 */
using UnityEngine;

public class GamePlayUI : MonoBehaviour
{
    //links
    public GamePlayInputIUI gpii;
    public GamePlayOutputUI gpoi;
    public UILabel log_lbl;
    //------------------------------------------------------------------------
    //новый интерфейс
    //------------------------------------------------------------------------
    public UIToggle af_rootToggle;
    public UIToggle af_winToggle;
    public UIToggle af_looseToggle;
    public UIToggle af_askForBuyToggle;
    public GameObject af_winPanel;
    public GameObject af_loosePanel;
    public GameObject af_askForBuyPanel;
    public UIToggle af_win_PvP;
    public UIToggle af_loose_PvP;
    public UIToggle ft_root;
    public UIToggle ft_fight;
    public UIToggle if_panelToggle;
    public UIToggle eof_panelToggle;
    public UIToggle eof_recoverToggle;
    public UIToggle eof_finishToggle;
    public UIToggle bf_panelToggle;
    public UIToggle af_panelToggle;
    public UIToggle bf_panelToggle_PvP;
    public UIToggle af_panelToggle_PvP;
    public GameObject recomToggle;
    public GameObject exitToMainButton;
    public WinWIndow win;
    public LooseWindow loose;
    public RecoverWindow recover;
    public RecommendToBuyWindow recom;
    public OptionsEditor optionsEditor;
    public Transform inFightPanel;
    public Transform pausePanel;

    public bool isModuleOK
    {
        get
        {
            return true;
        }
    }

    void Awake()
    {
        if (GameplayController.runtime != null)
        {
            // Exposes this component as gpInterface and clears log_labels. Both are skipped if no
            // GameplayController runtime exists yet.
            GameplayController.runtime.gpInterface = this;
            GameplayController.runtime.log_labels.Clear();
        }
    }

    void Start()
    {

    }

      /// <summary>
      /// gpii.Init publishes the gesture components and gpoi.Init fills the health bars. Either one
      /// is skipped when its link is not assigned.
      /// </summary>
      public void PrepareFight()
    {
        GameplayController.runtime.Log("GP UI initialize");
        if (gpii != null)
            gpii.Init();
        if (gpoi != null)
            gpoi.Init();
    }
}
