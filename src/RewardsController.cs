/*
 * Asks a backend action for the rewards owed to the current player, credits them to the selected
 * profile and shows a message for each one. Update sets when the backend is asked, and
 * RefreshRewards asks at once. Each returned reward's JSON is parsed into type and value pairs,
 * applied to the profile's currencies and inventory, then summed into a modal. After the whole
 * batch the inventory is saved locally and, for registered profiles, to the cloud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class RewardsController : SingletonGameObject<RewardsController>
{
    /// <summary>
    /// Seconds to wait after a request is sent; when the conditions fail, Update tries again after
    /// 30 seconds instead.
    /// </summary>
    const float CheckForRewardsPeriod = 300f;

    /// <summary>
    /// MinValue lets the first Update pass the time gate at once; the 30-second startup check below
    /// still applies.
    /// </summary>
    float m_nextRewardsCheckTime = float.MinValue;
	
	void Update ()
    {
        if (Time.time < m_nextRewardsCheckTime)
            return;

        // Asks only when the UI exists, the network is reachable, no fight is running and more
        // than 30 seconds have passed since startup. For example, at Time.time 10 the check fails
        // and the next try is at 40.
        if (UIController.runtime != null && Application.internetReachability != NetworkReachability.NotReachable &&
            (GameplayController.runtime == null || !GameplayController.runtime.isFighting) && Time.time >30f)
        {
            TryGetRewardsFromBackend();
            m_nextRewardsCheckTime = Time.time + CheckForRewardsPeriod;
        }
        else
        m_nextRewardsCheckTime = Time.time + 30f;
    }

    /// <summary>
    /// Asks at once, skipping the timer, fight and startup checks, and leaves
    /// m_nextRewardsCheckTime as it is.
    /// </summary>
    public void RefreshRewards()
    {
        if (UIController.runtime != null && Application.internetReachability != NetworkReachability.NotReachable)
            TryGetRewardsFromBackend();
    }

    void TryGetRewardsFromBackend()
    {
        var args = new Dictionary<string, object>();
        args.Add("userId", IWService<DataStorageService, IDataStorageManager>.Instance.Manager.SessionId);
        args.Add("userName", GlobalDataKeeper.runtime.selectedProfile.playerName);
        // The success callback gets one dictionary per pending reward. The error callback does
        // nothing, so a failed request waits for the next scheduled try.
        IWService<DataStorageService, IDataStorageManager>.Instance.Manager.PerformCustomActionWithMultipleDictionaryResults("getRewardsForPlayer", args, rewards =>
        {
            foreach (var r in rewards)
            {
                // The "reward" field holds a JSON array string, which is parsed before the message
                // is built.
                var v = ConvertJsonToLeaderboardRewardsList((string)r["reward"]);

                ApplyRewards(v);

                var message = string.Empty;

                // The localized text is used only when both keys are present and the key isn't
                // empty or "none", in any case or padding. Otherwise the plain "message" field is
                // shown.
                if (r.ContainsKey("messageValues") && r.ContainsKey("messageLocalizationKey") && !String.IsNullOrEmpty(r["messageLocalizationKey"].ToString()) && !r["messageLocalizationKey"].ToString().Trim().ToLower().Equals("none"))
                {
                    message = (string)r["messageValues"];

                    var json = new JSONObject(message);

                    var values = new string[json.list.Count];

                    // Each value is the printed JSON, so string values keep their quotes when they
                    // fill the format placeholders.
                    for (int i = 0; i < json.list.Count; i++)
                    { values[i] = json.list[i].ToString(); }

                    var languageKey = (string) r["messageLocalizationKey"];

                    ShowRewardMessage(string.Format(LocalizerStringExtentions.Localize(languageKey), values), v);
                }
                else
                {
                    ShowRewardMessage((string)r["message"], v);
                }
            }

            // Saved once after the whole batch, not once per reward.
            GlobalDataKeeper.runtime.SaveSelectedInventory();

            if (GlobalDataKeeper.runtime.selectedProfile.IsRegistered)
                IWService<UserSessionService, IUserSessionManager>.Instance.Manager.SaveUserProgress(null, error => Debug.LogError("Failed to save user progress in cloud. Reason: " + error));
        }
        , error => { });
    }

    /// <summary>
    /// Each array element is an object whose keys name reward types, matched case-insensitively.
    /// For example, [{"gold":2.6},{"item":"sword"}] gives (Gold, 3) and (Item, "\"sword\""). Keys
    /// that name other RewardType members add nothing.
    /// </summary>
    public static IList<KeyValuePair<RewardType, object>> ConvertJsonToLeaderboardRewardsList(string rewardsJsonString)
    {
        var list = new List<KeyValuePair<RewardType, object>>();
        
        var jsonArray = new JSONObject(rewardsJsonString);

        foreach (var j in jsonArray.list)
        {
            foreach (var key in j.keys)
            {
                var type = (RewardType)Enum.Parse(typeof(RewardType), key, true);
                switch (type)
                {
                    case RewardType.Silver:
                    case RewardType.Gold:
                    case RewardType.Medals:
                        // The number is read as a float and rounded to the nearest int, so 2.6
                        // becomes 3.
                        list.Add(new KeyValuePair<RewardType, object>(type, Mathf.RoundToInt(j[key].f)));
                        break;
                    case RewardType.Item:
                        list.Add(new KeyValuePair<RewardType, object>(type, j[key].ToString()));
                        break;
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Credits the rewards to the selected profile: currency amounts are added to its counts, and
    /// an item reward (the item's id, kept as printed JSON, so in quotes) is added to its
    /// inventory. An id that matches no item is skipped. Saving is left to the caller.
    /// </summary>
    public void ApplyRewards(IList<KeyValuePair<RewardType, object>> rewards)
    {
        var profile = GlobalDataKeeper.runtime.selectedProfile;

        foreach (var reward in rewards)
        {
            switch (reward.Key)
            {
                case RewardType.Silver:
                    profile.silverCount += (int)reward.Value;
                    break;
                case RewardType.Gold:
                    profile.goldCount += (int)reward.Value;
                    break;
                case RewardType.Medals:
                    profile.medalsCount += (int)reward.Value;
                    break;
                case RewardType.Item:
                    // Removes the quotes the JSON printing left, so the id can match an item's id.
                    var itemId = ((string)reward.Value).Trim('"');
                    var item = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == itemId);
                    if (item != null)
                        AddItemToInventory(item);
                    break;
            }
        }
    }

    void AddItemToInventory(BaseItem item)
    {
        // A null itemsBought counts as empty. The list is rebuilt, and the four arrays are all
        // made again from it, so an index means the same item in each.
        var items = new List<BaseItem>(GlobalDataKeeper.runtime.selectedProfile.itemsBought ?? new BaseItem[0]);

        items.Add(item);

        GlobalDataKeeper.runtime.selectedProfile.itemsBought = items.ToArray();
        GlobalDataKeeper.runtime.selectedProfile.itemsBoughtNames = items.Select(i => i.itemName).ToArray();
        GlobalDataKeeper.runtime.selectedProfile.itemsBoughtTypes = items.Select(i => (int)i.type).ToArray();
        GlobalDataKeeper.runtime.selectedProfile.itemsBoughtMults = items.Select(i => i.itemMultiplyer).ToArray();
        GlobalDataKeeper.runtime.selectedProfile.newInventoryItems.Add(item.itemName);

        InventoryEditor1.runtime.items.Add(item);
        // The whole list is sorted again by itemMultiplyer, lowest first, after each item is
        // added.
        InventoryEditor1.runtime.items.Sort((x, y) =>
        {
            return x.itemMultiplyer.CompareTo(y.itemMultiplyer);
        });

        // A pack adds itself and then each item it holds, looked up by id. Packs inside packs are
        // opened the same way through recursion.
        if (item.ItemType == ItemType.Pack)
        {
            foreach (var itemID in item.itemsInPack)
            {
                var i = GlobalDataKeeper.runtime.items.FirstOrDefault(a => a.id == itemID);
                AddItemToInventory(i);
            }
        }
    }

    public void ShowRewardMessage(string message, IList<KeyValuePair<RewardType, object>> rewards)
    {
        int silver = 0;
        int gold   = 0;
        int medals = 0;

        // Only currency totals go to the modal; item rewards add nothing to it.
        foreach (var reward in rewards)
        {
            switch (reward.Key)
            {
                case RewardType.Silver:
                    silver += (int)reward.Value;
                    break;
                case RewardType.Gold:
                    gold += (int)reward.Value;
                    break;
                case RewardType.Medals:
                    medals += (int)reward.Value;
                    break;
                case RewardType.Item:
                    break;
            }
        }

        var modal = (UIRewardMessage)UIModalMessage.Show("RewardMessage");
        // UpdateStats is handed to Init as a callback, so the profile stats display can refresh
        // from the modal.
        modal.Init(message, silver, gold, medals, UIProfileStatsController.runtime.UpdateStats);
    }
}
