/*
 * Shows the duel screen: a status label that follows the session state, both players' avatars and
 * names, and silver counters for each side's bet and the prize. It subscribes once, when the model
 * is created, to the model's two events: one for state changes and one for matchmaking updates.
 * Each time the view is enabled it resets the counters and the player's side from the active
 * tournament. When a bot battle is ready with its info set, it reveals the opponent and starts,
 * once per showing, a coroutine that animates the bets flowing into the prize.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using KnightsFight.Common;

public class UIDuelWindowView : IWUIWindowView
{
    [SerializeField]
    private Button searchButton;
    [SerializeField]
    private Button cancelSearchButton;
    [SerializeField]
    private Button battleReadyButton;
    [SerializeField]
    private Text statusLabel;

    [SerializeField]
    private FacebookAvatarImage m_playerAvatar;
    [SerializeField]
    private FacebookAvatarImage m_enemyAvatar;

    [SerializeField]
    private Text m_playerNameLabel;

    [SerializeField]
    private Text m_enemyNameLabel;

    [SerializeField]
    private Animator m_moneyAnimator;

    [SerializeField]
    private AnimationClip m_moneyAnimationClip;

    [SerializeField]
    private GameObject m_rightPlayerMoneyDummy;

    [SerializeField]
    private GameObject m_prizeStashDummy;

    [SerializeField]
    private Text m_leftMoneyCounter;

    [SerializeField]
    private Text m_rightMoneyCounter;

    [SerializeField]
    private Text m_prizeMoneyCounter;

    /// <summary>
    /// Guards the prize animation so repeated matchmaking updates start it only once; it is reset
    /// to false whenever the view is enabled.
    /// </summary>
    private bool m_moneyAnimationStarted;

    public UIDuelWindowView()
    {
    }

    public override void OnModelCreated(IWWindowModel model)
    {
        base.OnModelCreated(model);

        var windowModelCasted = model as UIDuelWindowModel;
        windowModelCasted.OnUpdateMatchmakingInfo += OnUpdateMatchmakingInfoEventHandler;
        windowModelCasted.OnNetworkSessionStateChanged += OnNetworkSessionStateChangedHandler;

        searchButton.gameObject.SetActive(false);
        cancelSearchButton.gameObject.SetActive(false);
        battleReadyButton.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        var activeDuelInfo = IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament;

        // With no active tournament, the counters, labels and avatars are left as they were.
        if (activeDuelInfo != null)
        {
            m_leftMoneyCounter.gameObject.SetActive(true);
            // Both sides show the same stake, the tournament's silver price, before the animation
            // moves it into the prize.
            m_leftMoneyCounter.text = StringUtils.GetConvertedPriceString(GetDuelSilverBet(activeDuelInfo));
            m_rightMoneyCounter.gameObject.SetActive(true);
            m_rightMoneyCounter.text = StringUtils.GetConvertedPriceString(GetDuelSilverBet(activeDuelInfo));

            m_prizeMoneyCounter.text = StringUtils.GetConvertedPriceString(0);
            m_prizeMoneyCounter.gameObject.SetActive(false);

            m_prizeStashDummy.SetActive(false);

            m_moneyAnimationStarted = false;

            string playerFacebookId = null;
            bool isFacebookAccount = false;
            // The Facebook ID is read only when the stored login flag exists and is true.
            // Otherwise playerFacebookId stays null and the avatar gets an empty URL.
            if (PersistentDataManager.Instance.
                TryGetValue<bool>("localPlayer_LoginedToFacebook",
                                    out isFacebookAccount) &&
                isFacebookAccount)
            {
                PersistentDataManager.Instance.TryGetValue<string>("localPlayer_FacebookID", out playerFacebookId);
            }

            m_playerAvatar.SetFacebookAvatarURL(!string.IsNullOrEmpty(playerFacebookId) ? FacebookManager.GetAvatarURLByFacebookId(playerFacebookId, 320, 320) : string.Empty, PremiumAccountController.Instance.IsPremiumAccount);
            m_playerAvatar.ShowAvatar();

            m_playerNameLabel.text = GlobalDataKeeper.GetUsernameWithoutSuffix(
                GlobalDataKeeper.runtime.selectedProfile.playerName);

            // The opponent stays hidden until a matchmaking update reports a ready bot battle.
            m_enemyAvatar.gameObject.SetActive(false);
        }
    }

    private void OnNetworkSessionStateChangedHandler()
    {
        var windowModelCasted = Model as UIDuelWindowModel;

        if (windowModelCasted.ActiveNetworkSession == null)
        {
            return;
        }

        // States not listed here, such as BattleActive, leave the label and back button as they
        // are.
        switch (windowModelCasted.ActiveNetworkSession.CurrentState.SessionType)
        {
            case NetworkSessionStateType.NetworkConnection:
                ToNetworkConnectionState();
                break;

            case NetworkSessionStateType.ReadyForMatchmaking:
                ToReadyForMatchmaking();
                break;

            case NetworkSessionStateType.Matchmaking:
                ToMatchmaking();
                break;

            case NetworkSessionStateType.BattleReady:
                ToBattleReady();
                break;
        }
    }


    public void ToBattleAccepted()
    {
        statusLabel.text = "LabelPreparingForBattle".Localize();
        UIController.runtime.HideProfileStatsPanelBackButton(false);
    }
    
    private void ToNetworkConnectionState()
    {
        statusLabel.text = "LabelSearchingForOpponent".Localize();
        UIController.runtime.ShowProfileStatsPanelBackButton();
    }

    private void ToReadyForMatchmaking()
    {
        statusLabel.text = "LabelSearchingForOpponent".Localize();
        UIController.runtime.ShowProfileStatsPanelBackButton();
    }

    private void ToMatchmaking()
    {
        statusLabel.text = "LabelSearchingForOpponent".Localize();
        UIController.runtime.ShowProfileStatsPanelBackButton();
    }

    /// <summary>
    /// ToBattleAccepted makes the same label and back-button change.
    /// </summary>
    private void ToBattleReady()
    {
        statusLabel.text = "LabelPreparingForBattle".Localize();
        UIController.runtime.HideProfileStatsPanelBackButton(false);
    }

    private void OnUpdateMatchmakingInfoEventHandler(string matchmakingInfo)
    {
        var windowModelCasted = Model as UIDuelWindowModel;

        // The opponent avatar and money are hidden on every update. They are shown again only
        // while the state is battle-ready, the session is not PvP against a human, the bot state's
        // info is set and an enemy fighter exists.
        m_enemyAvatar.gameObject.SetActive(false);
        
        m_rightPlayerMoneyDummy.SetActive(false);

        if (windowModelCasted.ActiveNetworkSession.CurrentState is IBattleReadyState)
        {
            if (!GameplayController.runtime.IsPvPAndNotBotSession)
            {
                // Outside a PvP session against a human, the ready state is read as a bot state to
                // check whether its opponent info has been filled in.
                var botBattleReadyState = windowModelCasted.ActiveNetworkSession.CurrentState as BotBattleReadyState;
                var enemyFighter = GameplayController.runtime.fighters.enemyFighter;
                if (botBattleReadyState.IsInfoSet && enemyFighter != null)
                {
                    m_enemyAvatar.gameObject.SetActive(true);

                    m_enemyAvatar.SetFacebookAvatarURL(enemyFighter.FacebookAvatarURL, enemyFighter.IsPremiumAccount);
                    m_enemyAvatar.ShowAvatar();

                    m_rightPlayerMoneyDummy.SetActive(true);

                    m_enemyNameLabel.text = enemyFighter.Name;

                    if (!m_moneyAnimationStarted)
                    {
                        // Runs on the shared coroutine runner, using the tournament that is active
                        // at this moment.
                        CoroutineRunner.Instance.StartCoroutine(
                            PlayPrizeMoneyAnimationCoroutine(IWService<TournamentsService, ITournamentsManager>.Instance.Manager.ActiveTournament));
                        m_moneyAnimationStarted = true;
                    }
                }
            }

            // Picks as the opponent the last client in the joined room whose ID differs from the
            // local one, or -1 if there is none.
            var clientsInRoom = windowModelCasted.ActiveNetworkSession.NetworkManager.GetClientsIdsInJoinedRoom();
            int enemyClientId = -1;
            foreach (var clientId in clientsInRoom)
            {
                if (clientId != windowModelCasted.ActiveNetworkSession.NetworkManager.ClientId)
                {
                    enemyClientId = clientId;
                }
            }
        }
    }

    public override void UpdateView(IWWindowModel model)
    {
        base.UpdateView(model);
    }

    private int GetDuelSilverBet(TournamentInfo duelInfo)
    {
        // Returns the first Silver entry of the price list, or 0 when the tournament has no silver
        // price.
        foreach (var price in duelInfo.Price)
        {
            if (price.Key == TournamentInfo.PriceType.Silver)
            {
                return price.Value;
            }
        }

        return 0;
    }

    private IEnumerator PlayPrizeMoneyAnimationCoroutine(TournamentInfo duelInfo)
    {
        m_moneyAnimator.SetTrigger("Play");

        m_prizeMoneyCounter.gameObject.SetActive(true);

        m_prizeStashDummy.SetActive(true);

        AudioControllerWrapper.runtime.PlaySound(
                "UIDuelBetsCoins",
                false,
                false);

        int silverBetCount = GetDuelSilverBet(duelInfo);

        int silverPrizeCount = 0;
        // Only the first Silver award counts; with none, the prize stays 0.
        foreach (var prize in duelInfo.Awards)
        {
            if (prize.Key == TournamentInfo.AwardType.Silver)
            {
                silverPrizeCount = prize.Value;
                break;
            }
        }

        m_leftMoneyCounter.text = StringUtils.GetConvertedPriceString(silverBetCount);
        m_rightMoneyCounter.text = StringUtils.GetConvertedPriceString(silverBetCount);
        m_prizeMoneyCounter.text = StringUtils.GetConvertedPriceString(0);

        // Counters are driven by elapsed time over the clip length. With a bet of 100, a prize of
        // 200 and a 2 s clip, at 0.5 s each bet shows round(100 * 0.75) = 75 and the prize shows
        // round(200 * 0.25) = 50.
        float animationLength = m_moneyAnimationClip.length;
        float timeElapsed = 0f;
        while (timeElapsed < animationLength)
        {
            int currentBetValue = (int)Mathf.Round(silverBetCount * (1f - timeElapsed / animationLength));
            m_leftMoneyCounter.text = StringUtils.GetConvertedPriceString(currentBetValue);
            m_rightMoneyCounter.text = StringUtils.GetConvertedPriceString(currentBetValue);
            m_prizeMoneyCounter.text = StringUtils.GetConvertedPriceString((int)Mathf.Round(silverPrizeCount * timeElapsed / animationLength));

            // Time is added after the yield, so the first frame shows the full bets and the last
            // frame of the loop can stop short of zero.
            yield return null;

            timeElapsed += Time.deltaTime;
        }

        // After the loop the bet counters are hidden and the prize is set to its exact total,
        // covering any rounding or skipped frame.
        m_leftMoneyCounter.gameObject.SetActive(false);
        m_rightMoneyCounter.gameObject.SetActive(false);
        m_prizeMoneyCounter.text = StringUtils.GetConvertedPriceString(silverPrizeCount);
    }
}
