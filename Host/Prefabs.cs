using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The prefabs: those the code loads by path (Resources.Load), and the list rows that scene
    /// objects reference and copy with Instantiate. A prefab is made once, when first asked for,
    /// and stays out of the scenes (inactive), as an asset does.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>Where the rows that scenes reference are kept among the registered prefabs.</summary>
        const string ScenePrefabs = "Host/ScenePrefabs/";

        /// <summary>
        /// The modal messages that UIModalMessage.Show loads by name, each with the class its callers
        /// cast it to, and the special offers that UISpecialOfferBase.Show loads.
        /// </summary>
        static readonly (string Name, Type Type)[] s_modalMessages =
        {
            ("ConfirmBuyPremiumAccountMessage", typeof(UIConfirmBuyPremiumAccountMessage)),
            ("CouldNotConnectToServer", typeof(UIModalMessage)),
            ("DuelsNotAvailableNotInInternetMessage", typeof(UIModalMessage)),
            ("FacebookLoginFailed", typeof(UIModalMessage)),
            ("FacebookRegistrationReward", typeof(UIModalMessage)),
            ("RewardForFreeMessage", typeof(FreeMoneyReceivedMessage)),
            ("RewardMessage", typeof(UIRewardMessage)),
            ("RewardedVideoNotAvailableMessage", typeof(UIModalMessage)),
            ("StarterKitSpecialOfferMessage", typeof(UIStarterKitSpecialOfferMessage)),
        };

        public static void Register()
        {
            foreach (var m in s_modalMessages)
            {
                var (name, type) = m;
                EngineLoop.RegisterPrefab("Prefabs/UI/ModalMessages/" + name, () => Message(name, type));
            }
            EngineLoop.RegisterPrefab("Prefabs/UI/SpecialOffers/StarterKitSpecialOfferPopUp", StarterKitPopUp);
        }

        /// <summary>
        /// A message window: its text, and a close button that calls OnCloseButtonClick; a message
        /// that sells something also has a buy button.
        /// </summary>
        static GameObject Message(string name, Type type)
        {
            GameObject go = Scenes.Add(name, null, type);
            Scenes.Add("Text", go.transform, typeof(Text)).GetComponent<Text>().text = name;
            if (go.GetComponent(type) is UIConfirmBuyPremiumAccountMessage premium) Scenes.UButton("BuyButton", go.transform, premium.OnBuyButtonClick, "Buy");
            if (go.GetComponent(type) is UIStarterKitSpecialOfferMessage kit) Scenes.UButton("BuyButton", go.transform, kit.OnBuyButtonClick, "Buy");
            if (go.GetComponent(type) is UIModalMessage message) Scenes.UButton("CloseButton", go.transform, message.OnCloseButtonClick, "OK");
            return go;
        }

        /// <summary>
        /// The starter kit's offer: its animator's ShowPopUp and HidePopUp triggers bring the
        /// pop-up in and out (AnimatorStates); the pop-up shows the time left, more info and close.
        /// </summary>
        static GameObject StarterKitPopUp()
        {
            GameObject go = Scenes.Add("StarterKitSpecialOfferPopUp", null, typeof(UIStarterKitSpecialOffer), typeof(Animator), typeof(AnimatorStates));
            var offer = go.GetComponent<UIStarterKitSpecialOffer>();
            GameObject popUp = Scenes.Add("PopUp", go.transform);
            go.GetComponent<AnimatorStates>().Init(go.GetComponent<Animator>(), popUp, "ShowPopUp", "HidePopUp");
            Scenes.Link(offer, "m_animator", go.GetComponent<Animator>());
            Scenes.Add("Text", popUp.transform, typeof(Text)).GetComponent<Text>().text = "Starter kit";
            Scenes.Link(offer, "m_timerLabel", Scenes.Add("Timer", popUp.transform, typeof(Text)).GetComponent<Text>());
            Scenes.UButton("MoreInfoButton", popUp.transform, offer.OnMoreInfoButtonClick, "More info");
            Scenes.UButton("CloseButton", popUp.transform, offer.Hide, "Close");
            popUp.SetActive(false);
            return go;
        }

        /// <summary>A cross promotion's message: its text, Play now and Close, with the promoted game's type and store address.</summary>
        public static UICrossPromoMessage CrossPromoMessage(string type, string storeUrl)
        {
            return Scene("CrossPromo" + type, () =>
            {
                GameObject go = Scenes.Add("CrossPromo" + type, null, typeof(UICrossPromoMessage));
                var message = go.GetComponent<UICrossPromoMessage>();
                Scenes.SetField(message, "m_crossPromoMessageType", type);
                Scenes.SetField(message, "m_storeUrl", storeUrl);
                Scenes.Add("Text", go.transform, typeof(Text)).GetComponent<Text>().text = "Play " + type;
                Scenes.UButton("PlayNowButton", go.transform, message.OnPlayNowButtonClick, "Play now");
                Scenes.UButton("CloseButton", go.transform, message.OnCloseButtonClick, "Close");
                return go;
            }).GetComponent<UICrossPromoMessage>();
        }

        /// <summary>A prefab that a scene object references (e.g. a list's row); made once and kept.</summary>
        public static Transform Scene(string name, Func<GameObject> build)
        {
            string path = ScenePrefabs + name;
            EngineLoop.RegisterPrefab(path, build);
            return Resources.Load<GameObject>(path).transform;
        }

        /// <summary>Each named marker is an object showing a sprite of that name.</summary>
        static void Markers(Component owner, params string[] fields)
        {
            foreach (string field in fields) Scenes.Link(owner, field, Scenes.Sprite(field, owner.transform, field).gameObject);
        }

        /// <summary>
        /// A level row of the campaign map (mapRow: its toggle's onChange calls the row's
        /// OnToggleChange) or of the training list (the list hooks its own handler): chosen through
        /// its toggle.
        /// </summary>
        public static Transform LevelRow(bool mapRow)
        {
            string name = mapRow ? "LevelItem" : "TrainingLevelItem";
            return Scene(name, () =>
            {
                GameObject go = Scenes.Add(name, null, typeof(UIToggle), typeof(UIDragScrollView), typeof(ML_LevelItem));
                // The map's rows and the training list's each make their own choice.
                go.GetComponent<UIToggle>().group = mapRow ? 40 : 41;
                var item = go.GetComponent<ML_LevelItem>();
                if (mapRow) go.GetComponent<UIToggle>().onChange.Add(new EventDelegate(item, nameof(ML_LevelItem.OnToggleChange)));
                Scenes.Link(item, nameof(ML_LevelItem.levelName), Scenes.Label("levelName", go.transform, ""));
                Scenes.Link(item, nameof(ML_LevelItem.enemyName), Scenes.Label("enemyName", go.transform, ""));
                Markers(item, "isNew", "defeated", "locked", "winButton", "last", "next", "isBonus");
                return go;
            });
        }

        /// <summary>A tournament row (a level group) of the campaign map: its toggle's onChange calls the row's OnToggleChange.</summary>
        public static Transform FolderRow()
        {
            return Scene("FolderItem", () =>
            {
                GameObject go = Scenes.Add("FolderItem", null, typeof(UIToggle), typeof(UIDragScrollView), typeof(ML_FolderItem));
                go.GetComponent<UIToggle>().group = 40;
                var item = go.GetComponent<ML_FolderItem>();
                go.GetComponent<UIToggle>().onChange.Add(new EventDelegate(item, nameof(ML_FolderItem.OnToggleChange)));
                Scenes.Link(item, nameof(ML_FolderItem.levelName), Scenes.Label("levelName", go.transform, ""));
                Scenes.Link(item, nameof(ML_FolderItem.progressSlider), Scenes.Add("progressSlider", go.transform, typeof(UISlider)).GetComponent<UISlider>());
                Markers(item, "isNew", "defeated", "locked", "winButton", "last", "next", "isBonus");
                return go;
            });
        }

        /// <summary>
        /// A goods row of the shop: its labels and picture are the prefab's own children (the blank
        /// objects AddComponent makes for them, named after its fields); each marker shows a sprite
        /// of its name, and the buy button sends its message (UIButtonMessage).
        /// </summary>
        public static Transform ShopItemRow()
        {
            return Scene("ShopItem", () =>
            {
                GameObject go = Scenes.Add("ShopItem", null, typeof(UIToggle), typeof(UIDragScrollView), typeof(ShopItem));
                var item = go.GetComponent<ShopItem>();
                Markers(item, "isMedalsNeed", "isFree", "isSilver", "isGold", "isReal", "isMoneyNeed", "isMoneyOk",
                    "isBought", "isWeared", "isPurchased", "newObj");
                GameObject buy = Scenes.Add("buyButton", go.transform, typeof(UIButton), typeof(UIButtonMessage));
                Scenes.Label("Label", buy.transform, "Buy");
                Scenes.Link(item, nameof(ShopItem.buyButton), buy.GetComponent<UIButtonMessage>());
                return go;
            });
        }

        /// <summary>A prize row of the win window: the item's name, its multiplyer and its picture.</summary>
        public static Transform WinGiveItemRow()
        {
            return Scene("WinGiveItem", () =>
            {
                GameObject go = Scenes.Add("WinGiveItem", null, typeof(UIToggle), typeof(WinGiveItem));
                var item = go.GetComponent<WinGiveItem>();
                Scenes.Link(item, nameof(WinGiveItem.itemName), Scenes.Label("itemName", go.transform, ""));
                Scenes.Link(item, nameof(WinGiveItem.itemMult), Scenes.Label("itemMult", go.transform, ""));
                Scenes.Link(item, nameof(WinGiveItem.picture), Scenes.Sprite("picture", go.transform, ""));
                return go;
            });
        }

        /// <summary>A row of the recommendations after a fight: the item's picture, name and price (its own children), and its price markers.</summary>
        public static Transform RecomItemRow()
        {
            return Scene("RecomItem", () =>
            {
                GameObject go = Scenes.Add("RecomItem", null, typeof(UIToggle), typeof(RecomItem));
                Markers(go.GetComponent<RecomItem>(), "isSilver", "isGold", "isReal", "isMoneyOk", "isMoneyNeed");
                return go;
            });
        }

        /// <summary>
        /// A currency pack row of the buy-currency window: its picture, name and count are the
        /// prefab's own children; each price marker (free, silver, gold, real) is a toggle.
        /// </summary>
        public static Transform CurrencyItemRow()
        {
            return Scene("CurrencyItem", () =>
            {
                GameObject go = Scenes.Add("CurrencyItem", null, typeof(UIToggle), typeof(UIDragScrollView), typeof(CurrencyItem));
                foreach (string marker in new[] { "isFree", "isSilver", "isGold", "isReal" })
                    Scenes.Link(go.GetComponent<CurrencyItem>(), marker, Scenes.Toggle(marker, go.transform, 0, false).gameObject);
                return go;
            });
        }

        /// <summary>A row of the map's developer lists (profiles, enemies): a name and a rating.</summary>
        public static Transform ListRow(string name)
        {
            return Scene(name, () =>
            {
                GameObject go = Scenes.Add(name, null, typeof(UIToggle), typeof(UIDragScrollView), typeof(ListItem));
                var item = go.GetComponent<ListItem>();
                Scenes.Link(item, nameof(ListItem.lbl), Scenes.Label("lbl", go.transform, ""));
                Scenes.Link(item, nameof(ListItem.value_lbl), Scenes.Label("value_lbl", go.transform, ""));
                return go;
            });
        }

        /// <summary>A row of the unlock panel naming a currency or item: a toggle (need list) or a button (where to get it).</summary>
        public static Transform UnlockItemRow(string name, bool toggle)
        {
            return Scene(name, () =>
            {
                GameObject go = Scenes.Add(name, null, toggle ? typeof(UIToggle) : typeof(UIButton), typeof(ItemUnlockedItem));
                var item = go.GetComponent<ItemUnlockedItem>();
                Scenes.Link(item, nameof(ItemUnlockedItem.itemName), Scenes.Label("itemName", go.transform, ""));
                Scenes.Link(item, nameof(ItemUnlockedItem.categoryName), Scenes.Label("categoryName", go.transform, ""));
                Scenes.Link(item, nameof(ItemUnlockedItem.buyButton), Scenes.Button("buyButton", go.transform, null, null));
                return go;
            });
        }

        /// <summary>A row of the unlock panel naming a level or tournament; a click opens it.</summary>
        public static Transform UnlockProgressRow(string name)
        {
            return Scene(name, () =>
            {
                GameObject go = Scenes.Add(name, null, typeof(UIButton), typeof(GameProgressUnlockedItem));
                var item = go.GetComponent<GameProgressUnlockedItem>();
                Scenes.Link(item, nameof(GameProgressUnlockedItem.levelType), Scenes.Label("levelType", go.transform, ""));
                Scenes.Link(item, nameof(GameProgressUnlockedItem.levelName), Scenes.Label("levelName", go.transform, ""));
                return go;
            });
        }
    }
}
