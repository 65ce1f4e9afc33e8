/*
 * Game-wide enums and two small generic structs. The enums cover item, shop and inventory
 * categories, UI panels, prices and rewards, AI tweak keys, tournaments, networking and sync
 * options, character states and network session phases. Several enums reuse member names under
 * different numbers, so values can't be cast between them unchanged.
 */
using System;

public enum InventoryCategory
{
    Undefined = 0,
    Packs = 1,
    Swords = 2,
    Shields = 3,
    Abilities = 4
}

/// <summary>
/// Money at 4 pushes Abilities to 5, while InventoryCategory.Abilities is 4. Casting
/// (ShopCategory)InventoryCategory.Abilities therefore yields Money.
/// </summary>
public enum ShopCategory
{
    Undefined = 0,
    Packs = 1,
    Swords = 2,
    Shields = 3,
    Money = 4,
    Abilities = 5
}

/// <summary>
/// Panels take 100 to 106 and Money sits at 200. Undefined stays 0, so a zeroed default names no
/// panel.
/// </summary>
public enum UIPanelType
{
    Undefined = 0,
    MainMenu = 100,
    Inventory = 101,
    Options = 102,
    Shop = 103,
    Multiplayer = 104,
    DuelsList = 105,
    Authorization = 106,
    Money = 200,
}

public enum PriceType
{
    Medals,
    Silver,
    Gold,
    Real
}

public enum RestrictTypes
{
    A,
    B,
    All
}

public enum ShopReturnResult
{
    Undefined = 0,
    PurchaseComplete = 1,
    PurchaseFail = 2
}

/// <summary>
/// Members take implicit values from 0, so MaxMissedHitsA is 38 and Last is 39, equal to the count
/// of tweaks before it. Inserting a member shifts every later value, including Last.
/// </summary>
public enum Tweaks
{
    Armour,
    ShieldArmour,
    AttackPower,
    Speed,

    BlockRatio,
    BlockFrequency,
    StayOnBlockMin,

    StayOnBlockMax,
    AttackRatio,
    AttackFrequency,

    AttacksIgnoreRestrictRatio,
    Attacks1Ratio,
    Attacks2Ratio,
    AttacksReservedRatio,
    UnbreakableAttacksRatio,

    ReactionRatio,
    ReactionIgnoreRestrictRatio,
    ReactionBlockRatio,
    ReactionAttackRatio,
    ReactionAttack1,
    ReactionAttack2,

    UseAIForce,
    RestrictRatio,

    MaxSameAttacks,
    MaxAttacks1,
    MaxAttacks2,
    MaxBlockAttacks,
    MaxReactionAttacks,
    MissedHitsRatio,

    MaxMissedHits,
    MHBlockRatio,
    MHAttackRatio,
    MHReactionRatio,
    MHUseAIForce,

    MaxMissedHitsB,

    MHBAttackRatio,
    MHBReactionRatio,
    MHBUseAIForce,

    MaxMissedHitsA,

    Last //Для буфера

}

public enum TweakType
{
    Base,
    Limit,
    Actual
}

/// <summary>
/// Undefined takes 0, so Silver is 1, Gold 2 and Medals 3, unlike PriceType where Medals is 0.
/// </summary>
public enum RewardType
{
    Undefined,
    Silver,
    Gold,
    Medals,
    Item
}

public enum ItemType
{
    Pack,
    Cloth,
    Helmet,
    Shield,
    Sword,
    Bottle,
    Ability,
    Money
}

public enum ItemsTab
{
    Groups,
    Cloths,
    Helmets,
    Shields,
    Swords,
    Bottles,
    Abilities,
    Gold,
    Silver
}

/// <summary>
/// Numbering starts at 1, so InProgress is 2 and Complete 3, and a zeroed default matches no
/// member.
/// </summary>
public enum TournamentStatusType
{
    Ready = 1,
    InProgress,
    Complete
}

public enum TournamentType
{
    Undefined,
    Duel,
    Fast,
    Global
}

public enum OwnershipOption
{
    Fixed,
    Takeover,
    Request
}

public enum ViewSynchronization
{
    Off,
    ReliableDeltaCompressed,
    Unreliable,
    UnreliableOnChange
}

public enum OnSerializeTransform
{
    OnlyPosition,
    OnlyRotation,
    OnlyScale,
    PositionAndRotation,
    All
}

public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}

public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full
}

public enum PickupCharacterState
{
    Idle = 0,
    Walking = 1,
    Trotting = 2,
    Running = 3,
    Jumping = 4
}

/// <summary>
/// A mutable value type: assigning or passing it copies Item1 and Item2, so edits to a copy don't
/// reach the source.
/// </summary>
[Serializable]
public struct Tuple<T1, T2>
{
    public T1 Item1;
    public T2 Item2;
}

[Serializable]
public struct Tuple<T1, T2, T3>
{
    public T1 Item1;
    public T2 Item2;
    public T3 Item3;
}

public enum ServerConnection
{
    MasterServer,
    GameServer,
    NameServer
}

internal enum JoinType
{
    CreateGame,
    JoinGame,
    JoinRandomGame,
    JoinOrCreateOnDemand
}

public enum NextLevel
{
    AsML,
    Special
}

/// <summary>
/// NONE is 0, so an unset condition means no combining.
/// </summary>
public enum RuleCondition
{
    NONE = 0,
    And = 1,
    Or = 2
}

public enum NetworkSessionState
{
	None,
	ReadyForMatchmaking,
	Matchmaking,
	BattleReady,
	BattleStart,
	BattleProcess,
	BattleEnd,
	NetworkConnectionState,
	ReconnectionState
}
