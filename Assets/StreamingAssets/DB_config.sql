-- The game's config database (DB_config.bytes is built from this text with sqlite3).
-- Columns are named after the fields of the classes SQLSaver_Knights fills; a field holding a
-- plain class is spread over "field_subField" columns; lists are "_;_"-separated text; flags are
-- 0/1. A column left out keeps the field's class default.

CREATE TABLE ConfigInfo (time TEXT, fullVersionItemID TEXT);
INSERT INTO ConfigInfo VALUES ('2026-12-13 12:00:00', 'full_version');

CREATE TABLE BuildConfig (levels TEXT, isVolume INTEGER, isSoundVolume INTEGER, isMusicVolume INTEGER,
    curSoundVolume REAL, curMusicVolume REAL, curVolume REAL, rootPointName TEXT, rootPoint2DName TEXT,
    firstLevelID TEXT, beta INTEGER);
INSERT INTO BuildConfig VALUES ('Arena_;_Castle', 1, 1, 1, 1.0, 1.0, 1.0, 'MapRoot', 'MapRoot2D', 'lvl_village_1', 0);

CREATE TABLE AudioPlaylist (sortIndex INTEGER, id TEXT, name TEXT);
INSERT INTO AudioPlaylist VALUES (0, 'pl_menu', 'MainMenu');
INSERT INTO AudioPlaylist VALUES (1, 'pl_multiplayer', 'Multiplayer');
INSERT INTO AudioPlaylist VALUES (2, 'pl_fight', 'Fight');
INSERT INTO AudioPlaylist VALUES (3, 'pl_victory', 'Victory');
INSERT INTO AudioPlaylist VALUES (4, 'pl_defeat', 'Defeat');

CREATE TABLE AnimationSet (sortIndex INTEGER, setName TEXT, animType INTEGER, modeTag INTEGER,
    isFromBlock INTEGER, isFromIdle INTEGER, animationNames TEXT, animationCrossfades TEXT,
    startAnimCrossfade REAL, endAnimCrossfade REAL, animSpeed REAL, startAt REAL, finishAt REAL, multiplyer REAL);
INSERT INTO AnimationSet VALUES (0, 'Taunt_1H', 5, 1, 0, 1, 'taunt_start_;_taunt_end', '0.2', 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (1, 'Win_1H', 6, 1, 0, 1, 'win_raise_;_win_idle', '0.25', 0.2, 0.3, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (2, 'Taunt_2H', 5, 2, 0, 1, 'taunt2h_start_;_taunt2h_end', '0.2', 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (3, 'Win_2H', 6, 2, 0, 1, 'win2h_raise_;_win2h_idle', '0.25', 0.2, 0.3, 1.0, 0.0, 0.0, 1.0);
-- The stance and reaction sets of both weapon modes, one clip each (animationCrossfades NULL: no
-- clip follows): Idle 0 and Block 1 (the stances CharacterLoader loops), the hit reactions from
-- idle (2, 3 heavy) and from block (10, 11 heavy), Before 9 (played before the countdown; a fighter
-- is ready to fight once it has moved on to its stance), AfterWin 4, AfterLoose1 7 and AfterLoose2 8.
INSERT INTO AnimationSet VALUES (4, 'Idle_1H', 0, 1, 1, 1, '01_idle', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (5, 'Block_1H', 1, 1, 1, 0, '01_block', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (6, 'Damaged1I_1H', 2, 1, 0, 1, '01_hit_idle', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (7, 'Damaged2I_1H', 3, 1, 0, 1, '01_hit_idle_heavy', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (8, 'AfterWin_1H', 4, 1, 1, 1, '01_after_win', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (9, 'AfterLoose1_1H', 7, 1, 1, 1, '01_after_loose_1', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (10, 'AfterLoose2_1H', 8, 1, 1, 1, '01_after_loose_2', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (11, 'Before_1H', 9, 1, 1, 1, '01_before', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (12, 'Damaged1B_1H', 10, 1, 1, 0, '01_hit_block', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (13, 'Damaged2B_1H', 11, 1, 1, 0, '01_hit_block_heavy', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (14, 'Idle_2H', 0, 2, 1, 1, '02_idle', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (15, 'Block_2H', 1, 2, 1, 0, '02_block', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (16, 'Damaged1I_2H', 2, 2, 0, 1, '02_hit_idle', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (17, 'Damaged2I_2H', 3, 2, 0, 1, '02_hit_idle_heavy', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (18, 'AfterWin_2H', 4, 2, 1, 1, '02_after_win', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (19, 'AfterLoose1_2H', 7, 2, 1, 1, '02_after_loose_1', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (20, 'AfterLoose2_2H', 8, 2, 1, 1, '02_after_loose_2', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (21, 'Before_2H', 9, 2, 1, 1, '02_before', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (22, 'Damaged1B_2H', 10, 2, 1, 0, '02_hit_block', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);
INSERT INTO AnimationSet VALUES (23, 'Damaged2B_2H', 11, 2, 1, 0, '02_hit_block_heavy', NULL, 0.2, 0.2, 1.0, 0.0, 0.0, 1.0);

-- The animation events PlayAnimSet fires (AnimationEventsContainer): a set's events
-- (isSetEvent 1, animationName = setName, times in set time) or a clip's (isSetEvent 0,
-- animationName = clip name, times in clip time). eventType 0 runs its actions once at eventTime
-- (actions are EventCommands); eventType 1 runs them at startTime (Start) and finishTime (Finish)
-- (actions are EventOperatingRange). eventTarget 0: the event works on either side. The actions'
-- actionType values are the "_;_"-separated list actions_actionType, one an action; their other
-- settings keep their class defaults.
-- The attack sets (animType 5 and 6): the attacker is attacking from the start of the set
-- (Attack range, back to its stance at the Finish) and, at the strike, the damage to the
-- opponent is calculated (DmgCalc) and done (DmgDo).
CREATE TABLE AnimationEventsContainer (sortIndex INTEGER, isSetEvent INTEGER, animationName TEXT,
    eventType INTEGER, eventTime REAL, startTime REAL, finishTime REAL, eventTarget INTEGER, switchTo INTEGER,
    actions_actionType TEXT);
INSERT INTO AnimationEventsContainer VALUES (0, 1, 'Taunt_1H', 1, 0.0, 0.0, 1.2, 0, 1, '1');
INSERT INTO AnimationEventsContainer VALUES (1, 1, 'Taunt_1H', 0, 0.6, 0.0, 0.0, 0, 1, '3_;_4');
INSERT INTO AnimationEventsContainer VALUES (2, 1, 'Win_1H', 1, 0.0, 0.0, 1.2, 0, 1, '1');
INSERT INTO AnimationEventsContainer VALUES (3, 1, 'Win_1H', 0, 0.6, 0.0, 0.0, 0, 1, '3_;_4');
INSERT INTO AnimationEventsContainer VALUES (4, 1, 'Taunt_2H', 1, 0.0, 0.0, 1.2, 0, 1, '1');
INSERT INTO AnimationEventsContainer VALUES (5, 1, 'Taunt_2H', 0, 0.6, 0.0, 0.0, 0, 1, '3_;_4');
INSERT INTO AnimationEventsContainer VALUES (6, 1, 'Win_2H', 1, 0.0, 0.0, 1.2, 0, 1, '1');
INSERT INTO AnimationEventsContainer VALUES (7, 1, 'Win_2H', 0, 0.6, 0.0, 0.0, 0, 1, '3_;_4');
-- The block sets, and the hit reactions played while blocking, hold the Block range (action 0)
-- over the whole set, so the fighter's state is Block and the damage is counted against a block.
INSERT INTO AnimationEventsContainer VALUES (8, 1, 'Block_1H', 1, 0.0, 0.0, 1.0, 0, 1, '0');
INSERT INTO AnimationEventsContainer VALUES (9, 1, 'Damaged1B_1H', 1, 0.0, 0.0, 1.0, 0, 1, '0');
INSERT INTO AnimationEventsContainer VALUES (10, 1, 'Damaged2B_1H', 1, 0.0, 0.0, 1.0, 0, 1, '0');
INSERT INTO AnimationEventsContainer VALUES (11, 1, 'Block_2H', 1, 0.0, 0.0, 1.0, 0, 1, '0');
INSERT INTO AnimationEventsContainer VALUES (12, 1, 'Damaged1B_2H', 1, 0.0, 0.0, 1.0, 0, 1, '0');
INSERT INTO AnimationEventsContainer VALUES (13, 1, 'Damaged2B_2H', 1, 0.0, 0.0, 1.0, 0, 1, '0');

CREATE TABLE BaseEnemy (sortIndex INTEGER, enemyName TEXT, isTwoHanded INTEGER,
    head_name TEXT, head_bundleName TEXT, helmet_name TEXT, helmet_bundleName TEXT,
    body_name TEXT, body_bundleName TEXT, sword_name TEXT, sword_bundleName TEXT,
    shield_name TEXT, shield_bundleName TEXT,
    initHealth INTEGER, armour INTEGER, attackPower INTEGER, shieldArmor INTEGER, speed REAL, scale REAL,
    animSet TEXT, setFrequency TEXT, setHave TEXT);
INSERT INTO BaseEnemy VALUES (0, 'Peasant', 0, 'head_peasant', 'character-head_peasant.unity3d', NULL, NULL, 'body_rags', 'character-body_rags.unity3d',
    'sword_club', 'character-sword_club.unity3d', 'shield_plank', 'character-shield_plank.unity3d', 80, 2, 6, 2, 0.9, 1.0, 'Taunt_1H_;_Win_1H', '50_;_50', '1_;_1');
INSERT INTO BaseEnemy VALUES (1, 'Squire', 0, 'head_squire', 'character-head_squire.unity3d', 'helmet_cap', 'character-helmet_cap.unity3d', 'body_leather', 'character-body_leather.unity3d',
    'sword_short', 'character-sword_short.unity3d', 'shield_wood', 'character-shield_wood.unity3d', 100, 4, 8, 4, 1.0, 1.0, 'Taunt_1H_;_Win_1H', '50_;_50', '1_;_1');
INSERT INTO BaseEnemy VALUES (2, 'Castle Guard', 0, 'head_guard', 'character-head_guard.unity3d', 'helmet_iron', 'character-helmet_iron.unity3d', 'body_mail', 'character-body_mail.unity3d',
    'sword_long', 'character-sword_long.unity3d', 'shield_iron', 'character-shield_iron.unity3d', 130, 7, 10, 7, 1.1, 1.05, 'Taunt_1H_;_Win_1H', '50_;_50', '1_;_1');
INSERT INTO BaseEnemy VALUES (3, 'Black Knight', 1, 'head_black', 'character-head_black.unity3d', 'helmet_black', 'character-helmet_black.unity3d', 'body_plate', 'character-body_plate.unity3d',
    'sword_great', 'character-sword_great.unity3d', NULL, NULL, 170, 10, 14, 0, 1.2, 1.1, 'Taunt_2H_;_Win_2H', '50_;_50', '1_;_1');

CREATE TABLE BaseItem (sortIndex INTEGER, id TEXT, itemName TEXT, itemDescription TEXT, spriteName TEXT,
    type INTEGER, itemType TEXT, price INTEGER, priceValue INTEGER, itemMultiplyer INTEGER, itemSpeed REAL,
    medalsRequired INTEGER, isHealth INTEGER, isHidden INTEGER, isUnlockFullVersion INTEGER, sortingValue INTEGER,
    cloth_body_name TEXT, cloth_body_bundleName TEXT, cloth_boots_name TEXT, cloth_boots_bundleName TEXT,
    cloth_gloves_name TEXT, cloth_gloves_bundleName TEXT, cloth_head_name TEXT, cloth_head_bundleName TEXT,
    helmet_name TEXT, helmet_bundleName TEXT, sword_name TEXT, sword_bundleName TEXT,
    shield_name TEXT, shield_bundleName TEXT, unlockedAfterEnemyName TEXT);
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, cloth_body_name, cloth_body_bundleName,
    cloth_boots_name, cloth_boots_bundleName, cloth_gloves_name, cloth_gloves_bundleName, cloth_head_name, cloth_head_bundleName)
    VALUES (0, 'cloth_leather', 'Leather Armour', 'Light armour of boiled leather.', 'icon_cloth_leather',
    1, 'cloth', 0, 1, 10, 1.0, 0, 0, 'body_leather', 'character-body_leather.unity3d', 'boots_leather', 'character-boot_leather.unity3d', 'gloves_leather', 'character-glove_leather.unity3d', 'head_knight', 'character-head_knight.unity3d');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, cloth_body_name, cloth_body_bundleName,
    cloth_boots_name, cloth_boots_bundleName, cloth_gloves_name, cloth_gloves_bundleName, cloth_head_name, cloth_head_bundleName, unlockedAfterEnemyName)
    VALUES (1, 'cloth_mail', 'Chain Mail', 'Rings of iron over padding.', 'icon_cloth_mail',
    1, 'cloth', 800, 1, 25, 0.95, 0, 1, 'body_mail', 'character-body_mail.unity3d', 'boots_iron', 'character-boot_iron.unity3d', 'gloves_iron', 'character-glove_iron.unity3d', 'head_knight', 'character-head_knight.unity3d', 'Squire');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, helmet_name, helmet_bundleName)
    VALUES (2, 'helmet_cap', 'Leather Cap', 'Better than nothing.', 'icon_helmet_cap',
    2, 'helmet', 0, 1, 5, 1.0, 0, 2, 'helmet_cap', 'character-helmet_cap.unity3d');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, helmet_name, helmet_bundleName)
    VALUES (3, 'helmet_iron', 'Iron Helmet', 'A plain iron helm.', 'icon_helmet_iron',
    2, 'helmet', 500, 1, 15, 1.0, 0, 3, 'helmet_iron', 'character-helmet_iron.unity3d');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, shield_name, shield_bundleName)
    VALUES (4, 'shield_wood', 'Wooden Shield', 'Oak boards and a leather strap.', 'icon_shield_wood',
    3, 'shield', 0, 1, 8, 1.0, 0, 4, 'shield_wood', 'character-shield_wood.unity3d');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, shield_name, shield_bundleName)
    VALUES (5, 'shield_iron', 'Iron Shield', 'Heavy, and worth it.', 'icon_shield_iron',
    3, 'shield', 20, 2, 20, 0.95, 2, 5, 'shield_iron', 'character-shield_iron.unity3d');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, sword_name, sword_bundleName)
    VALUES (6, 'sword_short', 'Short Sword', 'A squire''s blade.', 'icon_sword_short',
    4, 'sword', 0, 1, 10, 1.0, 0, 6, 'sword_short', 'character-sword_short.unity3d');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, sword_name, sword_bundleName)
    VALUES (7, 'sword_long', 'Long Sword', 'A knight''s blade.', 'icon_sword_long',
    4, 'sword', 1200, 1, 22, 0.95, 1, 7, 'sword_long', 'character-sword_long.unity3d');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, isHealth, sortingValue)
    VALUES (8, 'potion_health', 'Health Potion', 'Restores life in a fight.', 'icon_potion_health',
    5, 'bottle', 100, 1, 1, 1.0, 0, 1, 8);
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, isHidden, isUnlockFullVersion, sortingValue)
    VALUES (9, 'full_version', 'Full Version', 'Opens the whole campaign.', 'icon_full_version',
    0, 'group', 3, 3, 0, 1.0, 0, 1, 1, 9);
-- The attack abilities (type 6): a recognised gesture of the ability's gesture group plays one
-- of its sets (Resources/GesturesMultitouch.txt holds the gestures of groups A1 and A2).
ALTER TABLE BaseItem ADD COLUMN ability_abilityName TEXT;
ALTER TABLE BaseItem ADD COLUMN ability_gestureGroupName TEXT;
ALTER TABLE BaseItem ADD COLUMN ability_animationSetName TEXT;
ALTER TABLE BaseItem ADD COLUMN ability_spriteName TEXT;
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, ability_abilityName, ability_gestureGroupName,
    ability_animationSetName, ability_spriteName)
    VALUES (10, 'ability_slash', 'Slash', 'A quick cut: swipe across.', 'icon_ability_slash',
    6, 'ability', 0, 1, 1, 1.0, 0, 10, 'Slash', 'A1', 'Taunt_1H', 'icon_ability_slash');
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, ability_abilityName, ability_gestureGroupName,
    ability_animationSetName, ability_spriteName)
    VALUES (11, 'ability_heavy_blow', 'Heavy Blow', 'A blow from above: swipe up or down.', 'icon_ability_heavy_blow',
    6, 'ability', 0, 1, 1, 1.0, 0, 11, 'Heavy Blow', 'A2', 'Win_1H', 'icon_ability_heavy_blow');

-- The campaign: tournaments and levels in one order (sortIndex); parentID names the tournament
-- a level or tournament belongs to (empty for the map's roots).
CREATE TABLE Tournament (sortIndex INTEGER, id TEXT, parentID TEXT, name TEXT, description TEXT,
    isNew INTEGER, locked INTEGER, hideWhenLocked INTEGER, mlPointSameAsParent INTEGER, mlPointName TEXT,
    unlockRule_tournamentsCondition INTEGER, unlockRule_tournamentsIDs TEXT, unlockRule_tournamentPassed TEXT);
INSERT INTO Tournament VALUES (0, 'grp_village', '', 'The Village', 'Country brawls for a beginner.',
    1, 0, 0, 0, 'MapVillage', 0, NULL, NULL);
INSERT INTO Tournament VALUES (8, 'grp_castle', '', 'The Castle', 'The lord''s guard and his champion.',
    1, 1, 0, 0, 'MapCastle', 1, 'grp_village', '1');

CREATE TABLE Level (sortIndex INTEGER, id TEXT, parentID TEXT, name TEXT, description TEXT,
    isNew INTEGER, locked INTEGER, enemyName TEXT, sceneName TEXT, pointName TEXT, fightTime INTEGER,
    damKoef REAL, isBoss INTEGER, afterFirstWinSetPossibleBackToParent INTEGER,
    after1stWinLiteVersionFinished INTEGER, after1stWinShowTheEnd INTEGER,
    unlockRule_levelsCondition INTEGER, unlockRule_levelsIDs TEXT, unlockRule_levelPassed TEXT,
    unlockRule_fullVersionCondition INTEGER);
INSERT INTO Level VALUES (1, 'lvl_village_1', 'grp_village', 'Village Fair', 'A peasant with a club.',
    1, 0, 'Peasant', 'Arena', 'ArenaCenter', 60, 1.0, 0, 0, 0, 0, 0, NULL, NULL, 0);
INSERT INTO Level VALUES (2, 'lvl_village_2', 'grp_village', 'The Squire', 'A young squire wants a lesson.',
    1, 1, 'Squire', 'Arena', 'ArenaCenter', 60, 1.0, 0, 0, 0, 0, 1, 'lvl_village_1', '1', 0);
INSERT INTO Level VALUES (3, 'lvl_village_3', 'grp_village', 'The Squire Again', 'The squire again, in earnest.',
    1, 1, 'Squire', 'Arena', 'ArenaCenter', 90, 1.2, 0, 0, 0, 0, 1, 'lvl_village_2', '1', 0);
INSERT INTO Level VALUES (4, 'lvl_village_4', 'grp_village', 'The Miller''s Son', 'A strong lad with a club.',
    1, 1, 'Peasant', 'Arena', 'ArenaCenter', 60, 1.1, 0, 0, 0, 0, 1, 'lvl_village_3', '1', 0);
INSERT INTO Level VALUES (5, 'lvl_village_5', 'grp_village', 'A Guard at the Fair', 'A castle guard on leave.',
    1, 1, 'Castle Guard', 'Arena', 'ArenaCenter', 90, 1.1, 0, 0, 0, 0, 1, 'lvl_village_4', '1', 0);
INSERT INTO Level VALUES (6, 'lvl_village_6', 'grp_village', 'The Squire''s Revenge', 'The squire has practised.',
    1, 1, 'Squire', 'Arena', 'ArenaCenter', 90, 1.2, 0, 0, 0, 0, 1, 'lvl_village_5', '1', 0);
INSERT INTO Level VALUES (7, 'lvl_village_7', 'grp_village', 'Village Champion', 'The best of the village.',
    1, 1, 'Castle Guard', 'Arena', 'ArenaCenter', 120, 1.3, 1, 1, 1, 0, 1, 'lvl_village_6', '1', 0);
INSERT INTO Level VALUES (9, 'lvl_castle_1', 'grp_castle', 'The Gate', 'The castle guard bars the way.',
    1, 1, 'Castle Guard', 'Castle', 'CastleYard', 90, 1.0, 0, 0, 0, 0, 0, NULL, NULL, 1);
INSERT INTO Level VALUES (10, 'lvl_castle_2', 'grp_castle', 'The Black Knight', 'The lord''s champion.',
    1, 1, 'Black Knight', 'Castle', 'CastleHall', 120, 1.3, 1, 0, 0, 1, 1, 'lvl_castle_1', '1', 0);

-- The prizes of a level's or tournament's lists (listName: winPrizes, secondWinPrizes).
CREATE TABLE Prize (ownerID TEXT, listName TEXT, sortIndex INTEGER, itemId TEXT, itemType TEXT,
    count INTEGER, isForMoney INTEGER, isShowBuyMoney INTEGER);
INSERT INTO Prize VALUES ('lvl_village_1', 'winPrizes', 0, 'helmet_cap', 'helmet', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_village_1', 'secondWinPrizes', 0, 'potion_health', 'bottle', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_village_2', 'winPrizes', 0, 'cloth_mail', 'cloth', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_village_3', 'winPrizes', 0, 'helmet_iron', 'helmet', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_village_3', 'winPrizes', 1, 'sword_long', 'sword', 1, 1, 1);
INSERT INTO Prize VALUES ('lvl_village_4', 'winPrizes', 0, 'potion_health', 'bottle', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_village_5', 'winPrizes', 0, 'potion_health', 'bottle', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_village_6', 'winPrizes', 0, 'potion_health', 'bottle', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_village_7', 'winPrizes', 0, 'potion_health', 'bottle', 1, 0, 0);
INSERT INTO Prize VALUES ('grp_village', 'winPrizes', 0, 'potion_health', 'bottle', 2, 0, 0);
INSERT INTO Prize VALUES ('lvl_castle_1', 'winPrizes', 0, 'shield_iron', 'shield', 1, 0, 0);
INSERT INTO Prize VALUES ('lvl_castle_2', 'winPrizes', 0, 'sword_long', 'sword', 1, 0, 0);

-- The playlist of each moment of a level's fight (type: 0 in the fight, 1 first win, 2 loss).
CREATE TABLE AudioPreset (ownerID TEXT, listName TEXT, sortIndex INTEGER, type INTEGER, playListID TEXT);
INSERT INTO AudioPreset VALUES ('lvl_village_1', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_village_1', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_village_1', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_village_2', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_village_2', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_village_2', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_village_3', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_village_3', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_village_3', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_village_4', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_village_4', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_village_4', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_village_5', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_village_5', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_village_5', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_village_6', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_village_6', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_village_6', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_village_7', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_village_7', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_village_7', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_castle_1', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_castle_1', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_castle_1', 'audioPresets', 2, 2, 'pl_defeat');
INSERT INTO AudioPreset VALUES ('lvl_castle_2', 'audioPresets', 0, 0, 'pl_fight');
INSERT INTO AudioPreset VALUES ('lvl_castle_2', 'audioPresets', 1, 1, 'pl_victory');
INSERT INTO AudioPreset VALUES ('lvl_castle_2', 'audioPresets', 2, 2, 'pl_defeat');

-- The profile a new player starts with; its items are named from BaseItem.
CREATE TABLE DefaultProfile (playerName TEXT, silverCount INTEGER, goldCount INTEGER, medalsCount INTEGER,
    realCount INTEGER, healthPotions INTEGER, energyPotions INTEGER,
    itemsBoughtNames TEXT, itemsBoughtTypes TEXT, itemsBoughtMults TEXT,
    itemsWearedNames TEXT, itemsWearedMults TEXT, wearedTypes TEXT);
INSERT INTO DefaultProfile VALUES ('Knight', 1000, 10, 0, 0, 3, 3,
    'Leather Armour_;_Wooden Shield_;_Short Sword_;_Slash_;_Heavy Blow', '1_;_3_;_4_;_6_;_6', '10_;_8_;_10_;_1_;_1',
    'Leather Armour_;_Wooden Shield_;_Short Sword', '10_;_8_;_10', 'cloth_;_shield_;_sword');
ALTER TABLE BaseEnemy ADD COLUMN boots_name TEXT;
ALTER TABLE BaseEnemy ADD COLUMN boots_bundleName TEXT;
ALTER TABLE BaseEnemy ADD COLUMN gloves_name TEXT;
ALTER TABLE BaseEnemy ADD COLUMN gloves_bundleName TEXT;
UPDATE BaseEnemy SET boots_name = 'boots_leather', boots_bundleName = 'character-boot_leather.unity3d', gloves_name = 'gloves_leather', gloves_bundleName = 'character-glove_leather.unity3d';
UPDATE BaseEnemy SET helmet_name = 'helmet_cap', helmet_bundleName = 'character-helmet_cap.unity3d' WHERE helmet_name IS NULL;
ALTER TABLE BaseEnemy ADD COLUMN chain_name TEXT;
ALTER TABLE BaseEnemy ADD COLUMN chain_bundleName TEXT;
ALTER TABLE BaseEnemy ADD COLUMN cloak_name TEXT;
ALTER TABLE BaseEnemy ADD COLUMN cloak_bundleName TEXT;
UPDATE BaseEnemy SET chain_name = 'necklace_plain', chain_bundleName = 'character-necklace_plain.unity3d', cloak_name = 'cloak_plain', cloak_bundleName = 'character-cloak_plain.unity3d';
-- The AI (GamePlayAI, through EnemyFighter.InitStats): attackFrequency and blockFrequency are
-- attacks and blocks per GameplayController.frequencyBaseTime (120 s), each let through by its
-- ratio roll (attackRatio, blockRatio, in percent); a block is held stayOnBlockMin..stayOnBlockMax
-- seconds; attacks1Ratio : attacks2Ratio weighs A1 against A2. A2 stays 0: the AI's A2 comes from
-- its ability list, which only a multiplayer bot is given.
ALTER TABLE BaseEnemy ADD COLUMN attackRatio INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN attackFrequency INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN attacks1Ratio INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN attacks2Ratio INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN blockRatio INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN blockFrequency REAL;
ALTER TABLE BaseEnemy ADD COLUMN stayOnBlockMin REAL;
ALTER TABLE BaseEnemy ADD COLUMN stayOnBlockMax REAL;
UPDATE BaseEnemy SET attacks1Ratio = 100, attacks2Ratio = 0;
UPDATE BaseEnemy SET attackRatio = 60, attackFrequency = 24, blockRatio = 40, blockFrequency = 12, stayOnBlockMin = 1.0, stayOnBlockMax = 2.0 WHERE enemyName = 'Peasant';
UPDATE BaseEnemy SET attackRatio = 70, attackFrequency = 30, blockRatio = 50, blockFrequency = 15, stayOnBlockMin = 1.0, stayOnBlockMax = 2.5 WHERE enemyName = 'Squire';
UPDATE BaseEnemy SET attackRatio = 75, attackFrequency = 36, blockRatio = 60, blockFrequency = 20, stayOnBlockMin = 1.0, stayOnBlockMax = 3.0 WHERE enemyName = 'Castle Guard';
UPDATE BaseEnemy SET attackRatio = 80, attackFrequency = 40, blockRatio = 60, blockFrequency = 20, stayOnBlockMin = 1.5, stayOnBlockMax = 3.0 WHERE enemyName = 'Black Knight';
-- The multiplayer bots (BotBattleReadyState): the enemies a bot of a duel is made from, each
-- with the difficulty (0..100) it is chosen by; the bot wears a pack (type 0) of armour, a
-- helmet and the attack abilities, with a sword and a shield.
ALTER TABLE BaseEnemy ADD COLUMN isMultiplayerBot INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN multiplayerBotDifficulty REAL;
UPDATE BaseEnemy SET isMultiplayerBot = 1, multiplayerBotDifficulty = 25 WHERE enemyName = 'Squire';
UPDATE BaseEnemy SET isMultiplayerBot = 1, multiplayerBotDifficulty = 65 WHERE enemyName = 'Castle Guard';
ALTER TABLE BaseItem ADD COLUMN itemsInPack TEXT;
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, itemsInPack)
    VALUES (12, 'pack_squire', 'Squire''s Kit', 'Leather armour, a cap and both attacks.', 'icon_pack_squire',
    0, 'pack', 600, 1, 5, 1.0, 0, 12, 'cloth_leather_;_helmet_cap_;_ability_slash_;_ability_heavy_blow');
-- A cloth's necklace and cloak, worn by the bots dressed in it (a player's cloth shows them only
-- with isChain and isCloak).
ALTER TABLE BaseItem ADD COLUMN cloth_chain_name TEXT;
ALTER TABLE BaseItem ADD COLUMN cloth_chain_bundleName TEXT;
ALTER TABLE BaseItem ADD COLUMN cloth_cloak_name TEXT;
ALTER TABLE BaseItem ADD COLUMN cloth_cloak_bundleName TEXT;
UPDATE BaseItem SET cloth_chain_name = 'necklace_plain', cloth_chain_bundleName = 'character-necklace_plain.unity3d',
    cloth_cloak_name = 'cloak_plain', cloth_cloak_bundleName = 'character-cloak_plain.unity3d' WHERE type = 1;
-- The fight's effects in the attack sets (animType 5 and 6), as set events on either side: early
-- in the set the opponent's AI may react to the attack (StartAttackReaction 10, with the block and
-- both attacks allowed), the sword whooshes (SFX_SwordWhoosh 16); at the strike, with the damage,
-- the opponent's AI counts the hit (OpDamaged 7), the camera shakes (Camera3DShake 23: amplitude,
-- frequency, length in floatParam1-3), the opponent bleeds (BloodEffect 25) and shows the sword's
-- hit effect (HitEffect 29) (self 0: on the opponent), the sword and the blow on the opponent's
-- shield or armour sound (SFX_SwordAttack 15, SFX_Attack 14); at the end the opponent's AI does
-- what its missed hits asked for (DoMHAction 19). An action's other settings are "_;_" lists in
-- "actions_" columns named after the fields of Actions.
ALTER TABLE AnimationEventsContainer ADD COLUMN actions_floatParam1 TEXT;
ALTER TABLE AnimationEventsContainer ADD COLUMN actions_floatParam2 TEXT;
ALTER TABLE AnimationEventsContainer ADD COLUMN actions_floatParam3 TEXT;
ALTER TABLE AnimationEventsContainer ADD COLUMN actions_self TEXT;
ALTER TABLE AnimationEventsContainer ADD COLUMN actions_useBlock TEXT;
ALTER TABLE AnimationEventsContainer ADD COLUMN actions_useA1 TEXT;
ALTER TABLE AnimationEventsContainer ADD COLUMN actions_useA2 TEXT;
INSERT INTO AnimationEventsContainer (sortIndex, isSetEvent, animationName, eventType, eventTime, eventTarget, switchTo,
    actions_actionType, actions_useBlock, actions_useA1, actions_useA2)
    SELECT 100 + sortIndex, 1, setName, 0, 0.1, 0, 1, '10', '1', '1', '1' FROM AnimationSet WHERE animType IN (5, 6);
INSERT INTO AnimationEventsContainer (sortIndex, isSetEvent, animationName, eventType, eventTime, eventTarget, switchTo, actions_actionType)
    SELECT 200 + sortIndex, 1, setName, 0, 0.3, 0, 1, '16' FROM AnimationSet WHERE animType IN (5, 6);
INSERT INTO AnimationEventsContainer (sortIndex, isSetEvent, animationName, eventType, eventTime, eventTarget, switchTo,
    actions_actionType, actions_floatParam1, actions_floatParam2, actions_floatParam3, actions_self)
    SELECT 300 + sortIndex, 1, setName, 0, 0.6, 0, 1, '7_;_23_;_25_;_29_;_15_;_14', '0_;_2_;_0_;_0_;_0_;_0',
        '0_;_0.3_;_0_;_0_;_0_;_0', '0_;_0.5_;_0_;_0_;_0_;_0', '1_;_1_;_0_;_0_;_1_;_1' FROM AnimationSet WHERE animType IN (5, 6);
INSERT INTO AnimationEventsContainer (sortIndex, isSetEvent, animationName, eventType, eventTime, eventTarget, switchTo, actions_actionType)
    SELECT 400 + sortIndex, 1, setName, 0, 1.0, 0, 1, '19' FROM AnimationSet WHERE animType IN (5, 6);
-- The fight's sounds: an enemy's sword, whoosh, shield and armour (BaseEnemy), a player's from the
-- worn sword (sfx, whooshSFX), shield and armour (sfx); the sword's hit effect (hitEffect, a
-- prefab of EffectsController.hitEffects).
ALTER TABLE BaseEnemy ADD COLUMN clothSFX TEXT;
ALTER TABLE BaseEnemy ADD COLUMN shieldSFX TEXT;
ALTER TABLE BaseEnemy ADD COLUMN swordAttackSFX TEXT;
ALTER TABLE BaseEnemy ADD COLUMN swordWhooshSFX TEXT;
UPDATE BaseEnemy SET clothSFX = 'HitArmour', shieldSFX = 'HitShield', swordAttackSFX = 'SwordHit', swordWhooshSFX = 'SwordWhoosh';
UPDATE BaseEnemy SET clothSFX = 'HitCloth', swordAttackSFX = 'ClubHit', swordWhooshSFX = 'ClubWhoosh' WHERE enemyName = 'Peasant';
ALTER TABLE BaseItem ADD COLUMN sfx TEXT;
ALTER TABLE BaseItem ADD COLUMN whooshSFX TEXT;
ALTER TABLE BaseItem ADD COLUMN hitEffect TEXT;
UPDATE BaseItem SET sfx = 'SwordHit', whooshSFX = 'SwordWhoosh', hitEffect = 'HitSparks' WHERE type = 4;
UPDATE BaseItem SET sfx = 'HitShield' WHERE type = 3;
UPDATE BaseItem SET sfx = 'HitArmour' WHERE type = 1;
-- The AI's missed hits (GamePlayAI.AddDamaged): after maxMissedHits hits taken it blocks, attacks
-- or reacts, weighed by mhBlockRatio : mhAttackRatio : mhReactionRatio (31 hits: never).
ALTER TABLE BaseEnemy ADD COLUMN maxMissedHits INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN mhBlockRatio INTEGER;
ALTER TABLE BaseEnemy ADD COLUMN mhAttackRatio INTEGER;
UPDATE BaseEnemy SET maxMissedHits = 3, mhBlockRatio = 1, mhAttackRatio = 2;
UPDATE BaseEnemy SET maxMissedHits = 2, mhBlockRatio = 1, mhAttackRatio = 0 WHERE enemyName = 'Peasant';
-- A level's fight mode (Level.fightMode: 0 Default, 1 Health, 2 Time): the campaign's fights end
-- when the level's fightTime runs out, the healthier side winning.
ALTER TABLE Level ADD COLUMN fightMode INTEGER;
UPDATE Level SET fightMode = 2;
-- A knight's set (type 0): wearing it puts on the chain mail and the iron helmet it holds.
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, itemsInPack)
    VALUES (13, 'pack_knight', 'Knight''s Kit', 'Chain mail and an iron helmet.', 'icon_pack_knight',
    0, 'pack', 900, 1, 30, 0.95, 0, 13, 'cloth_mail_;_helmet_iron');
-- Bottles and currency packs: a potion (type 5) gives reserved bottles a piece; a currency pack
-- (type 7, bought for real money) adds currAmount silver (isSilver) or gold (isGold), and shows
-- reserved as its count in the buy-currency window.
ALTER TABLE BaseItem ADD COLUMN isSilver INTEGER;
ALTER TABLE BaseItem ADD COLUMN isGold INTEGER;
ALTER TABLE BaseItem ADD COLUMN currAmount INTEGER;
ALTER TABLE BaseItem ADD COLUMN reserved INTEGER;
UPDATE BaseItem SET reserved = 1 WHERE type = 5;
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, isSilver, isGold, currAmount, reserved) VALUES
    (14, 'silver_pouch', 'Pouch of Silver', 'A thousand silver coins.', 'icon_silver_pouch', 7, 'money', 1, 3, 1, 1.0, 0, 14, 1, 0, 1000, 1000),
    (15, 'silver_chest', 'Chest of Silver', 'Ten thousand silver coins.', 'icon_silver_chest', 7, 'money', 5, 3, 2, 1.0, 0, 15, 1, 0, 10000, 10000),
    (16, 'gold_pouch', 'Pouch of Gold', 'Ten gold coins.', 'icon_gold_pouch', 7, 'money', 1, 3, 1, 1.0, 0, 16, 0, 1, 10, 10),
    (17, 'gold_chest', 'Chest of Gold', 'A hundred gold coins.', 'icon_gold_chest', 7, 'money', 5, 3, 2, 1.0, 0, 17, 0, 1, 100, 100);
-- The survival mode (UISurvivalModePanel, GameplayController): the enemies a run fights first, in
-- order, those it then fights round after them, and the fight scenes (Level.sceneName) it is fought in.
CREATE TABLE SurvivalModeSettings (StartingEnemies TEXT, LoopingEnemies TEXT, Locations TEXT);
INSERT INTO SurvivalModeSettings VALUES ('Squire_;_Castle Guard', 'Black Knight_;_Peasant', 'Arena_;_Castle');
-- A profile wears an item of each kind (the developer lists rate a profile by its four worn
-- items): the hidden helmet is the bare head, worn by a new player until a helmet is won or bought.
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, isHidden, sortingValue)
    VALUES (18, 'helmet_none', 'No Helmet', 'The bare head.', 'icon_helmet_none', 2, 'helmet', 0, 1, 0, 1.0, 0, 1, 18);
UPDATE DefaultProfile SET itemsBoughtNames = itemsBoughtNames || '_;_No Helmet', itemsBoughtTypes = itemsBoughtTypes || '_;_2',
    itemsBoughtMults = itemsBoughtMults || '_;_0', itemsWearedNames = itemsWearedNames || '_;_No Helmet',
    itemsWearedMults = itemsWearedMults || '_;_0', wearedTypes = wearedTypes || '_;_helmet';
-- A healing ability (type 6, ability_isHealth): a gesture of its group (A3 in
-- Resources/GesturesMultitouch.txt) drinks a health potion in the fight; in a duel against a
-- player the heal is sent to the other side.
ALTER TABLE BaseItem ADD COLUMN ability_isHealth INTEGER;
INSERT INTO BaseItem (sortIndex, id, itemName, itemDescription, spriteName, type, itemType, price, priceValue,
    itemMultiplyer, itemSpeed, medalsRequired, sortingValue, ability_abilityName, ability_gestureGroupName,
    ability_spriteName, ability_isHealth)
    VALUES (19, 'ability_second_wind', 'Second Wind', 'A potion at hand: swipe up and to the right.', 'icon_ability_second_wind',
    6, 'ability', 100, 1, 1, 1.0, 0, 19, 'Second Wind', 'A3', 'icon_ability_second_wind', 1);
