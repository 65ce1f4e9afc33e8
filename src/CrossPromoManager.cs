/*
 * Decides when to show a cross-promo popup and which one, counting show attempts in memory and
 * keeping each message's clicked flag, last-shown date and daily show count in
 * PersistentDataManager under keys built from "CrossPromo_", the message type and a suffix. A call
 * to TryShowCrossPromoMessage, made by a caller or by pressing End, passes a cadence check, drops
 * messages whose clicked flag is stored true and picks one by weight. ShowMessage then
 * instantiates that message and records the show, and the click handler writes the flag that later
 * filtering reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossPromoManager : SingletonGameObject<CrossPromoManager>
{
    [SerializeField] private List<CrossPromoMessageSettings>    m_crossPromoMessagesSettings;
    private bool                                                m_isCrossPromoWasShownAtLeastOnce;
    /// <summary>
    /// Counts every call since this instance started, including calls that show nothing; it is not
    /// persisted.
    /// </summary>
    private int                                                 m_triesToShowCrossPromo;

    [System.Serializable]
    private class CrossPromoMessageSettings
    {
        [SerializeField] public UICrossPromoMessage Message;
        [SerializeField] public int ShowingWeight = 1;
    }
    //--------------------------------------------------------------------
    // MonoBehaviour
    private void Awake()
    {
        // Only the first instance registers, survives scene loads and runs Init; a reloaded
        // scene's copy removes itself, so the tries are counted once.
        if (SingletonGameObject<CrossPromoManager>.s_instance == null)
        {
            SingletonGameObject<CrossPromoManager>.s_instance = this;
            DontDestroyOnLoad(gameObject);
            Init();
        }
        else if (SingletonGameObject<CrossPromoManager>.s_instance != this)
        {
            DestroyImmediate(gameObject);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.End))
        {
            TryShowCrossPromoMessage();
        }
    }
    //--------------------------------------------------------------------
    public bool TryShowCrossPromoMessage()
    {
        m_triesToShowCrossPromo++;
        if (m_isCrossPromoWasShownAtLeastOnce == false)
        {
            // Before the first show, only even tries pass: try 1 fails and try 2 shows. The flag
            // is set even if no message turns out to be eligible below.
            if ((m_triesToShowCrossPromo % 2) != 0)
                return false;
            m_isCrossPromoWasShownAtLeastOnce = true;
        }
        else if ((m_triesToShowCrossPromo + 1) % 3 != 0)
        {
            return false;
        }
        
        Dictionary<UICrossPromoMessage, int>    showingMessagesWithWeights = new Dictionary<UICrossPromoMessage, int>();
        foreach (CrossPromoMessageSettings crossPromoMessageSettings in m_crossPromoMessagesSettings)
        {
            bool    showed = false;
            string  key = string.Concat("CrossPromo_", crossPromoMessageSettings.Message.CrossPromoMessageType, "_Clicked");
            if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue(key, out showed) && showed == true)
                continue;
            // Add throws if two settings entries reference the same Message.
            showingMessagesWithWeights.Add(crossPromoMessageSettings.Message, crossPromoMessageSettings.ShowingWeight);
        }
        if (showingMessagesWithWeights.Count <= 0)
            return false;
        ShowMessage(showingMessagesWithWeights.GetRandomElementWeighted());
        return true;
    }    

    private void ShowMessage(UICrossPromoMessage message)
    {
        UICrossPromoMessage uiMessage = Instantiate(message);
        uiMessage.EventPlayNowButtonClicked += OnPlayNowButtonClickedOnCrossPromoMessage;

        System.DateTime lastShowDate;
        if (SingletonGameObject<PersistentDataManager>.Instance.TryGetValue(string.Concat("CrossPromo_", message.CrossPromoMessageType, "_LastShownDate"), out lastShowDate) == false)
            lastShowDate = System.DateTime.MinValue;
        int showedTimesPerDay;
        // The stored count is used only when the last show was today, so a new day restarts it: a
        // message shown twice yesterday is stored as 1 after today's first show.
        showedTimesPerDay = lastShowDate.Date.Equals(System.DateTime.Now.Date) == true && SingletonGameObject<PersistentDataManager>.Instance.TryGetValue(string.Concat("CrossPromo_", message.CrossPromoMessageType, "_ShownCount"), out showedTimesPerDay) ? showedTimesPerDay : 0;

        SingletonGameObject<PersistentDataManager>.Instance.SetValue(string.Concat("CrossPromo_", message.CrossPromoMessageType, "_LastShownDate"), System.DateTime.Now);
        SingletonGameObject<PersistentDataManager>.Instance.SetValue(string.Concat("CrossPromo_", message.CrossPromoMessageType, "_ShownCount"), showedTimesPerDay + 1);
    }

    private void OnPlayNowButtonClickedOnCrossPromoMessage(UICrossPromoMessage message)
    {
        // Once this is set true, TryShowCrossPromoMessage skips this message type on every later
        // try.
        SingletonGameObject<PersistentDataManager>.Instance.SetValue(string.Concat("CrossPromo_", message.CrossPromoMessageType, "_Clicked"), true);
    }
}
