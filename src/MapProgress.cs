/*
 * Models map progress as a tree. ProgressTournament nodes hold an ordered list of children that
 * are ProgressLevel leaves or further tournaments, and every node keeps unlock, pass and highlight
 * flags plus fight statistics. The parent link is not serialized, so whatever builds or loads the
 * tree must set it before visibility, playability, flag propagation or the parent searches are
 * used, since all of these walk upward through parent. PassLevel records a win, runs level win
 * actions and cascades the win to a tournament's unpassed children. The tournament searches pick
 * the next level or folder to show, in forward or reverse child order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BaseProgressElement
{
    /// <summary>
    /// Key of this node. PassLevel uses it to look up the Level in
    /// GlobalDataKeeper.runtime.levelsDict, and the search methods return it.
    /// </summary>
    public string id;
    public bool passed;
    public bool unlocked;
    public bool isNew;
    public bool isLast;
    public bool isNext;

    public bool hiddenWhenLocked;
    /// <summary>
    /// Walks from this node up to the root and hides it if any node on the way is locked with
    /// hiddenWhenLocked set, or passed with hideWhenClean set. For example, an unlocked level
    /// inside a locked tournament marked hiddenWhenLocked is not visible.
    /// </summary>
    public bool isVisible
    {
        get
        {
            BaseProgressElement element = this;
            while (element != null)
            {
                if (!element.unlocked && element.hiddenWhenLocked)
                { return false; }
                if (element.passed && element.hideWhenClean)
                {
                    return false;
                }
                element = element.parent;
            }
            return true;
        }
    }

    public bool hideWhenClean;
    /// <summary>
    /// Walks up like isVisible but is stricter. Any locked node on the path blocks play whether or
    /// not it is hidden, and a passed node with hideWhenClean also blocks it, since &amp;&amp;
    /// binds before ||.
    /// </summary>
    public bool IsPlayable
    {
        get
        {
            BaseProgressElement element = this;
            while (element != null)
            {
                if (!element.unlocked || element.passed && element.hideWhenClean)
                { return false; }
                element = element.parent;
            }
            return true;
        }
    }

    /// <summary>
    /// Start as new instances, so a freshly constructed node never has null statistics. The copy
    /// constructors replace them with copies.
    /// </summary>
    public ProgressItemStats stats = new ProgressItemStats();
    public FightStatistic averageFightStats = new FightStatistic();
    public FightStatistic lastFightStats = new FightStatistic();

    /// <summary>
    /// Not serialized, so after loading every node has a null parent until it is reassigned. With a
    /// null parent, the upward walks stop at this node and the parent searches return an empty
    /// string.
    /// </summary>
    [NonSerialized]
    public ProgressTournament parent;

    public BaseProgressElement()
    { }

    /// <summary>
    /// Delegates to averageFightStats, passing the run counters and the last fight's statistics.
    /// </summary>
    public void CheckAverage()
    {
        averageFightStats.CheckAverage(stats, lastFightStats);
    }
    /// <summary>
    /// Only the first win changes state: it unlocks the node if needed, clears isNew and marks it
    /// passed. A level then runs its Level's win actions and end-of-version flags, while a
    /// tournament passes each unpassed child through SL_WinWin.WinEnemy with the same saveDB2. The
    /// save queueing at the end runs whenever saveDB2 is true, even when the node was already
    /// passed.
    /// </summary>
    public void PassLevel(bool saveDB2 = true)
    {
        if (!passed)
        {
            if (!unlocked)
            {
                unlocked = true;
            }
            isNew = false;
            // Set before the level and tournament handling, so if this same node is reached again
            // during the cascade, the !passed guard skips the block.
            passed = true;
            if (this is ProgressLevel)
            {
                // The id must be a key in levelsDict that maps to a Level; a missing key makes the
                // dictionary indexer throw.
                if (((Level)GlobalDataKeeper.runtime.levelsDict[id]).afterFirstWinSetPossibleBackToParent)
                {
                    if (parent != null)
                    {
                        // Lets the enclosing tournament offer a way back once this level has been
                        // won the first time.
                        parent.possibleBackToParent = true;
                    }
                }
                ((Level)GlobalDataKeeper.runtime.levelsDict[id]).WinActions();
                Level currLevel = (Level)GlobalDataKeeper.runtime.levelsDict[id];
                // Marks the lite version finished on the selected profile and refreshes build info
                // if the menu editor exists. The buy-full toggle is switched on only when the full
                // version has not been bought.
                if (currLevel.after1stWinLiteVersionFinished)
                {
                    GlobalDataKeeper.runtime.selectedProfile.liteVersionFinished = true;
                    if (MenuControllerEditor.runtime != null)
                    {
                        MenuControllerEditor.runtime.SetBuildInfo();
                    }

                    if (MapLevelsPanel.runtime != null && !GlobalDataKeeper.runtime.selectedProfile.fullVersionBought)
                    {
                        MapLevelsPanel.runtime.buyFullToggle.value = true;
                    }
                }
                if (currLevel.after1stWinShowTheEnd)
                {
                    GlobalDataKeeper.runtime.selectedProfile.theEnd = true;
                    if (MenuControllerEditor.runtime != null)
                    {
                        MenuControllerEditor.runtime.SetBuildInfo();
                    }
                    // When the map panel exists, the end state is handed to its theEnd toggle and
                    // the profile flag is reset to false. profile.theEnd stays true only when no
                    // panel exists.
                    if (MapLevelsPanel.runtime != null)
                    {
                        MapLevelsPanel.runtime.theEnd.value = true;
                        GlobalDataKeeper.runtime.selectedProfile.theEnd = false;
                    }
                }
            }
            // A tournament win passes every child not yet passed, each through the levelsDict
            // entry for its id.
            ProgressTournament tournParent = (this as ProgressTournament);
            if (tournParent != null)
            {
                for (int x = 0; x < tournParent.children.Count; x++)
                {
                    if (!tournParent.children[x].passed)
                    {
                        SL_WinWin.WinEnemy(GlobalDataKeeper.runtime.levelsDict[tournParent.children[x].id], saveDB2);
                    }
                }
            }
        }
        if (saveDB2)
        {
            MapLevelsPanel.levelsToSave.Add(this);
        }

    }

    /// <summary>
    /// Sets the flag on this node and every ancestor up to the root. The same value is written
    /// upward, so SetLast(false) on one child also clears isLast on every ancestor, even if a
    /// sibling still has it set.
    /// </summary>
    public void SetLast(bool last)
    {
        isLast = last;
        if (parent != null)
        {
            parent.SetLast(last);
        }
    }
    /// <summary>
    /// Propagates to all ancestors in the same way as SetLast.
    /// </summary>
    public void SetNext(bool next)
    {
        isNext = next;
        if (parent != null)
        {
            parent.SetNext(next);
        }
    }
    /// <summary>
    /// Propagates to all ancestors like SetLast. CheckNew can afterwards recompute a tournament's
    /// own isNew from its direct children.
    /// </summary>
    public void SetNew(bool New)
    {
        isNew = New;
        if (parent != null)
        {
            parent.SetNew(New);
        }
    }
}
[System.Serializable]
public class ProgressTournament : BaseProgressElement
{
    /// <summary>
    /// Ordered. The forward searches read children from index 0 upward, and the Reverse searches
    /// from the last index down.
    /// </summary>
    public List<BaseProgressElement> children = new List<BaseProgressElement>();
    /// <summary>
    /// Fraction from 0 to 1 written by GetProgress. It is only as current as the last GetProgress
    /// call on this node or an ancestor.
    /// </summary>
    public float progress;
    /// <summary>
    /// Set by PassLevel when a child level with afterFirstWinSetPossibleBackToParent is won for the
    /// first time.
    /// </summary>
    public bool possibleBackToParent;
    public ProgressTournament()
    { }
    /// <summary>
    /// Deep copy of the subtree: each ProgressLevel or ProgressTournament child is copied
    /// recursively, and other child types are dropped. parent, isLast, isNext, progress and
    /// possibleBackToParent are not copied, so the copy and all its children have null parents.
    /// </summary>
    public ProgressTournament(ProgressTournament prog)
    {
        this.id = prog.id;
        this.passed = prog.passed;
        this.unlocked = prog.unlocked;
        this.isNew = prog.isNew;
        this.stats = new ProgressItemStats(prog.stats);
        this.averageFightStats = new FightStatistic(prog.averageFightStats);
        this.lastFightStats = new FightStatistic(prog.lastFightStats);
        this.children = new List<BaseProgressElement>();
        for (int i = 0; i < prog.children.Count; i++)
        {
            if (prog.children[i] is ProgressLevel)
            {
                this.children.Add(new ProgressLevel((ProgressLevel)prog.children[i]));
            }
            else if (prog.children[i] is ProgressTournament)
            {
                this.children.Add(new ProgressTournament((ProgressTournament)prog.children[i]));
            }
        }
        this.hideWhenClean = prog.hideWhenClean;
        this.hiddenWhenLocked = prog.hiddenWhenLocked;
    }

    /// <summary>
    /// Recomputes isNew from direct children only. It is true when some child is new and is either
    /// unlocked or not hidden when locked, so a new child that is locked and hidden does not count.
    /// Writes a debug log line on every call.
    /// </summary>
    public void CheckNew()
    {
        isNew = false;
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i].isNew)
            {
                if (!children[i].hiddenWhenLocked || children[i].unlocked)
                {
                    isNew = true;
                }
            }
        }
        Debug.Log("NEW " + isNew.ToString());

    }

    /// <summary>
    /// Returns the first direct child flagged isNext, or null when none is.
    /// </summary>
    public BaseProgressElement GetNextProg()
    {
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i].isNext)
            {
                return children[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Writes the flag on every descendant at any depth but leaves this node's own isNew untouched.
    /// </summary>
    public void SetChildrenNew(bool New)
    {
        for (int i = 0; i < children.Count; i++)
        {
            children[i].isNew = New;
            if (children[i] is ProgressTournament)
            {
                ((ProgressTournament)children[i]).SetChildrenNew(New);
            }
        }

    }


    /// <summary>
    /// Two-stage search for a playable level. It first scans direct ProgressLevel children that are
    /// unlocked, not passed and not the profile's current level, returning a new one at once and
    /// otherwise remembering the last match. With unlocked, unpassed children A and B, neither new,
    /// the result is B. Only if no direct level matches does it recurse into unlocked child
    /// tournaments in order, and it returns an empty string when nothing is found.
    /// </summary>
    public string GetFirstUnlockedLevelInChildren(BaseProfile profile)
    {
        string levelID = string.Empty;
        for (int i = 0; i < children.Count; i++)
        {
            // The current-level check compares against the object GetCurrentLevelProgress returns,
            // by reference.
            if (children[i] is ProgressLevel && children[i] != profile.GetCurrentLevelProgress() && children[i].unlocked && !children[i].passed)
            {
                if (children[i].isNew)
                {
                    return children[i].id;
                }
                else
                {
                    levelID = children[i].id;
                }
            }
        }
        if (levelID != string.Empty)
        {
            return levelID;
        }

        for (int i = 0; i < children.Count; i++)
        {
            if (children[i] is ProgressTournament && children[i].unlocked)
            {
                ProgressTournament prog = (ProgressTournament)children[i];
                levelID = prog.GetFirstUnlockedLevelInChildren(profile);
                if (levelID != string.Empty)
                {
                    return levelID;
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Same search as GetFirstUnlockedLevelInChildren, but scanning from the last child down, so
    /// the remembered fallback is the lowest-index match. With A and B, neither new, it returns A.
    /// </summary>
    public string GetFirstUnlockedLevelInChildrenReverse(BaseProfile profile)
    {
        string levelID = string.Empty;
        for (int i = children.Count - 1; i >= 0; i--)
        {
            if (children[i] is ProgressLevel && children[i] != profile.GetCurrentLevelProgress() && children[i].unlocked && !children[i].passed)
            {
                if (children[i].isNew)
                {
                    return children[i].id;
                }
                else
                {
                    levelID = children[i].id;
                }
            }
        }
        if (levelID != string.Empty)
        {
            return levelID;
        }

        for (int i = children.Count - 1; i >= 0; i--)
        {
            if (children[i] is ProgressTournament && children[i].unlocked)
            {
                ProgressTournament prog = (ProgressTournament)children[i];
                levelID = prog.GetFirstUnlockedLevelInChildrenReverse(profile);
                if (levelID != string.Empty)
                {
                    return levelID;
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Skips this node's own direct levels. For each unlocked child tournament, it returns the
    /// first level inside it that is locked, not hidden when locked and not the current level, and
    /// only then recurses into that tournament's unlocked sub-tournaments before moving to the next
    /// child. Locked child tournaments are not entered.
    /// </summary>
    public string GetFirstLockedLevelInChildren(BaseProfile profile)
    {
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i] is ProgressTournament && children[i].unlocked)
            {
                ProgressTournament prog = (ProgressTournament)children[i];
                for (int j = 0; j < prog.children.Count; j++)
                {
                    if (prog.children[j] is ProgressLevel && prog.children[j] != profile.GetCurrentLevelProgress() && !prog.children[j].unlocked && !prog.children[j].hiddenWhenLocked)
                    {
                        return prog.children[j].id;
                    }
                }
                for (int j = 0; j < prog.children.Count; j++)
                {
                    if (prog.children[j] is ProgressTournament && prog.children[j].unlocked)
                    {
                        string lv = ((ProgressTournament)prog.children[j]).GetFirstLockedLevelInChildren(profile);
                        if (lv != string.Empty)
                        {
                            return lv;
                        }
                    }
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Mirror of GetFirstLockedLevelInChildren, with every loop running from the last index down.
    /// </summary>
    public string GetFirstLockedLevelInChildrenReverse(BaseProfile profile)
    {
        for (int i = children.Count - 1; i >= 0; i--)
        {
            if (children[i] is ProgressTournament && children[i].unlocked)
            {
                ProgressTournament prog = (ProgressTournament)children[i];
                for (int j = prog.children.Count - 1; j >= 0; j--)
                {
                    if (prog.children[j] is ProgressLevel && prog.children[j] != profile.GetCurrentLevelProgress() && !prog.children[j].unlocked && !prog.children[j].hiddenWhenLocked)
                    {
                        return prog.children[j].id;
                    }
                }
                for (int j = prog.children.Count - 1; j >= 0; j--)
                {
                    if (prog.children[j] is ProgressTournament && prog.children[j].unlocked)
                    {
                        string lv = ((ProgressTournament)prog.children[j]).GetFirstLockedLevelInChildrenReverse(profile);
                        if (lv != string.Empty)
                        {
                            return lv;
                        }
                    }
                }
            }
        }
        return string.Empty;
    }


    /// <summary>
    /// Returns the first direct child tournament that is locked. Only if there is none does it
    /// search inside unlocked child tournaments in order, so locked tournaments are returned but
    /// never entered.
    /// </summary>
    public string GetFirstLockedFolderInChildren()
    {
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i] is ProgressTournament)
            {
                if (!children[i].unlocked)
                {
                    return children[i].id;
                }
            }
        }
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i] is ProgressTournament)
            {
                if (children[i].unlocked)
                {
                    string fold = ((ProgressTournament)children[i]).GetFirstLockedFolderInChildren();
                    if (!string.IsNullOrEmpty(fold))
                    {
                        return fold;
                    }
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Reverse-order mirror of GetFirstLockedFolderInChildren.
    /// </summary>
    public string GetFirstLockedFolderInChildrenReverse()
    {
        for (int i = children.Count - 1; i >= 0; i--)
        {
            if (children[i] is ProgressTournament)
            {
                if (!children[i].unlocked)
                {
                    return children[i].id;
                }
            }
        }
        for (int i = children.Count - 1; i >= 0; i--)
        {
            if (children[i] is ProgressTournament)
            {
                if (children[i].unlocked)
                {
                    string fold = ((ProgressTournament)children[i]).GetFirstLockedFolderInChildrenReverse();
                    if (!string.IsNullOrEmpty(fold))
                    {
                        return fold;
                    }
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Searches outward from this tournament. It checks sibling levels with the same rules and
    /// new-first preference as GetFirstUnlockedLevelInChildren, then each unlocked sibling
    /// tournament other than this one, then repeats one level higher through the parent. This
    /// tournament's own contents are never searched, and at the root it returns an empty string.
    /// </summary>
    public string GetFirstUnlockedLevelInParent(BaseProfile profile)
    {
        if (parent != null)
        {
            string levelID = string.Empty;
            for (int i = 0; i < parent.children.Count; i++)
            {
                if (parent.children[i] is ProgressLevel && parent.children[i] != profile.GetCurrentLevelProgress() && parent.children[i].unlocked && !parent.children[i].passed)
                {
                    if (parent.children[i].isNew)
                    {
                        return parent.children[i].id;
                    }
                    else
                    {
                        levelID = parent.children[i].id;
                    }
                }
            }
            if (levelID != string.Empty)
            {
                return levelID;
            }
            for (int i = 0; i < parent.children.Count; i++)
            {
                // This node is excluded by its own index in the parent's list.
                if (i != parent.children.IndexOf(this) && parent.children[i] is ProgressTournament && parent.children[i].unlocked)
                {
                    levelID = ((ProgressTournament)parent.children[i]).GetFirstUnlockedLevelInChildren(profile);
                    if (levelID != string.Empty)
                    {
                        return levelID;
                    }
                }

            }
            return parent.GetFirstUnlockedLevelInParent(profile);
        }

        return string.Empty;
    }

    /// <summary>
    /// Reverse-order mirror of GetFirstUnlockedLevelInParent, so its sibling-level fallback is the
    /// lowest-index match.
    /// </summary>
    public string GetFirstUnlockedLevelInParentReverse(BaseProfile profile)
    {
        if (parent != null)
        {
            string levelID = string.Empty;
            for (int i = parent.children.Count - 1; i >= 0; i--)
            {
                if (parent.children[i] is ProgressLevel && parent.children[i] != profile.GetCurrentLevelProgress() && parent.children[i].unlocked && !parent.children[i].passed)
                {
                    if (parent.children[i].isNew)
                    {
                        return parent.children[i].id;
                    }
                    else
                    {
                        levelID = parent.children[i].id;
                    }
                }
            }
            if (levelID != string.Empty)
            {
                return levelID;
            }
            for (int i = parent.children.Count - 1; i >= 0; i--)
            {
                if (i != parent.children.IndexOf(this) && parent.children[i] is ProgressTournament && parent.children[i].unlocked)
                {
                    levelID = ((ProgressTournament)parent.children[i]).GetFirstUnlockedLevelInChildrenReverse(profile);
                    if (levelID != string.Empty)
                    {
                        return levelID;
                    }
                }

            }
            return parent.GetFirstUnlockedLevelInParentReverse(profile);
        }

        return string.Empty;
    }
    /// <summary>
    /// Climbs the tree looking for a locked level that is not hidden when locked. It checks this
    /// tournament's sibling levels, then other unlocked sibling tournaments via
    /// GetFirstLockedLevelInChildren, then one level higher. That helper checks their
    /// sub-tournaments' levels rather than their own direct levels. Returns an empty string at the
    /// root.
    /// </summary>
    public string GetFirstLockedLevelInParent(BaseProfile profile)
    {
        if (parent != null)
        {
            for (int i = 0; i < parent.children.Count; i++)
            {
                if (parent.children[i] is ProgressLevel && parent.children[i] != profile.GetCurrentLevelProgress() && !parent.children[i].unlocked && !parent.children[i].hiddenWhenLocked)
                {
                    return parent.children[i].id;
                }
            }
            for (int i = 0; i < parent.children.Count; i++)
            {
                if (i != parent.children.IndexOf(this) && parent.children[i] is ProgressTournament && parent.children[i].unlocked)
                {
                    string lv = ((ProgressTournament)parent.children[i]).GetFirstLockedLevelInChildren(profile);
                    if (lv != string.Empty)
                    {
                        return lv;
                    }
                }
            }
            return parent.GetFirstLockedLevelInParent(profile);
        }

        return string.Empty;
    }

    /// <summary>
    /// Reverse-order mirror of GetFirstLockedLevelInParent.
    /// </summary>
    public string GetFirstLockedLevelInParentReverse(BaseProfile profile)
    {
        if (parent != null)
        {
            for (int i = parent.children.Count - 1; i >= 0; i--)
            {
                if (parent.children[i] is ProgressLevel && parent.children[i] != profile.GetCurrentLevelProgress() && !parent.children[i].unlocked && !parent.children[i].hiddenWhenLocked)
                {
                    return parent.children[i].id;
                }
            }
            for (int i = parent.children.Count - 1; i >= 0; i--)
            {
                if (i != parent.children.IndexOf(this) && parent.children[i] is ProgressTournament && parent.children[i].unlocked)
                {
                    string lv = ((ProgressTournament)parent.children[i]).GetFirstLockedLevelInChildrenReverse(profile);
                    if (lv != string.Empty)
                    {
                        return lv;
                    }
                }
            }
            return parent.GetFirstLockedLevelInParentReverse(profile);
        }

        return string.Empty;
    }

    /// <summary>
    /// Averages completion over children. A level counts 1 if passed and 0 otherwise, a non-empty
    /// sub-tournament counts its own recomputed progress, and an empty sub-tournament is left out
    /// of the divisor. For example, a passed level, an unpassed level, a sub-tournament at 0.5 and
    /// an empty sub-tournament give (1 + 0 + 0.5) / 3 = 0.5.
    /// </summary>
    public float GetProgress()
    {
        float an = 0;
        int div = 0;
        // With no children it returns 0 without writing the progress field.
        if (children.Count == 0)
        {
            return 0f;
        }

        for (int i = 0; i < children.Count; i++)
        {
            bool add = true;
            if (children[i] is ProgressLevel)
            {
                if (children[i].passed)
                {
                    an++;
                }
            }
            else if (children[i] is ProgressTournament)
            {
                if (((ProgressTournament)children[i]).children.Count > 0)
                {
                    ((ProgressTournament)children[i]).GetProgress();
                    // The recursive call just before this refreshes the child's progress field,
                    // which is read here, so nested fields are updated as a side effect.
                    an += ((ProgressTournament)children[i]).progress;
                }
                else
                {
                    add = false;
                }
            }
            if (add)
            {
                div++;
            }
        }

        if (div > 0)
        {
            this.progress = ((float)an / ((float)div));
        }
        else
        {
            // Reached only when every child is an empty tournament; such a node counts as
            // complete.
            this.progress = 1f;
        }
        return progress;
    }
}
[System.Serializable]
public class ProgressLevel : BaseProgressElement
{
    public ProgressLevel()
    { }
    /// <summary>
    /// Copies id, flags and statistics. parent, isLast and isNext are not copied, so the copy
    /// starts detached from any tree.
    /// </summary>
    public ProgressLevel(ProgressLevel prog)
    {
        this.id = prog.id;
        this.passed = prog.passed;
        this.unlocked = prog.unlocked;
        this.isNew = prog.isNew;
        this.stats = new ProgressItemStats(prog.stats);
        this.averageFightStats = new FightStatistic(prog.averageFightStats);
        this.lastFightStats = new FightStatistic(prog.lastFightStats);
        this.hideWhenClean = prog.hideWhenClean;
        this.hiddenWhenLocked = prog.hiddenWhenLocked;
    }
}

/// <summary>
/// Per-node counters and strings. The copy constructor duplicates every field into a new instance.
/// </summary>
public class ProgressItemStats
{
    public int runs;
    public int exits;
    public int wins;

    public int secWins;
    public int looses;
    public int recovers;

    public string unlockTime=string.Empty;
    public string inventoryCopy=string.Empty;
    public float overallTime;
    public ProgressItemStats() { }

    public ProgressItemStats(ProgressItemStats stats)
    {
        unlockTime  = stats.unlockTime;
        inventoryCopy  = stats.inventoryCopy;
        runs = stats.runs;
        exits = stats.exits;
        wins = stats.wins;
        secWins = stats.secWins;
        looses = stats.looses;
        recovers = stats.recovers;
        overallTime = stats.overallTime;
    }
}
