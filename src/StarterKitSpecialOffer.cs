/*
 * Counts down a six-hour starter-kit offer and persists the time left, so the countdown resumes
 * across sessions. Tick must run each frame: it subtracts frame time and saves when the offer ends
 * and about every 45 seconds, while DeInit saves on shutdown. Buying ends the offer and persists a
 * bought flag.
 */
using UnityEngine;
using System;

public class StarterKitSpecialOffer
{
    private readonly TimeSpan TimeToShowOffer = new TimeSpan(0, 6, 0, 0);

    private float m_saveToPersistentDataTime = 45;
    private float m_saveToPersistentDataTimer;
    private float m_timerStartTime;

    private TimeSpan m_offerTimeLeft = new TimeSpan(0);
    private bool m_isAlreadyBought;

    public StarterKitSpecialOffer()
    {
        SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_StartedKitAlreadyBought", out m_isAlreadyBought);
        
        // With no stored time left, the full six hours are used and saved at once.
        if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("localPlayer_StarterKitOfferTimeLeft", out m_offerTimeLeft))
        {
            m_offerTimeLeft = TimeToShowOffer;
            SaveToPersistentData();
        }

        m_timerStartTime = Time.time;
    }

    public TimeSpan OfferTimeLeft { get { return m_offerTimeLeft; } }
    public bool IsAlreadyBought { get { return m_isAlreadyBought; } }

    public void Tick()
    {
        if (IsOfferEnded())
            return;

        m_offerTimeLeft -= TimeSpan.FromSeconds(Time.deltaTime);

        if (IsOfferEnded())
            SaveToPersistentData();

        // The check comes before the increment, so a save happens on the first tick after 45 or
        // more seconds have accumulated.
        if (m_saveToPersistentDataTimer >= m_saveToPersistentDataTime)
        {
            SaveToPersistentData();
            m_saveToPersistentDataTimer = 0;
        }

        m_saveToPersistentDataTimer += Time.deltaTime;
    }

    public void DeInit()
    {
        SaveToPersistentData();
    }

    public bool IsOfferEnded()
    {
        return (m_offerTimeLeft <= new TimeSpan(0) || IsAlreadyBought);
    }

    /// <summary>
    /// Tick returns early once the offer is bought, so the zero time left is persisted only by a
    /// later DeInit.
    /// </summary>
    public void BuyOffer()
    {
        m_offerTimeLeft = new TimeSpan(0);
        m_isAlreadyBought = true;

        SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_StartedKitAlreadyBought", true);
    }

    private void SaveToPersistentData()
    {
        SingletonGameObject<PersistentDataManager>.Instance.SetValue("localPlayer_StarterKitOfferTimeLeft", m_offerTimeLeft);
        
    }

}
