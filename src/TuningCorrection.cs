/*
 * Builds and drives an in-game editor for the enemy fighter's AI settings while a fight is
 * running. Init caches the enemy AI from the gameplay runtime. OpenTunCorr runs from an NGUI
 * toggle: it instantiates the editor prefab under that toggle's settings panel, resizes the panel
 * and pulls it back on screen, copies the row's current flags and numbers into the prefab's
 * toggles and sliders, then subscribes the handlers. Each handler works out which stat it edits
 * from a GameObject name of the form prefix_Key and writes the control's value, rescaled, into the
 * AI's correction params or enemyStats; most then ask the AI to rebuild from that source. Init
 * must run before anything else, and the handlers read NGUI's current-sender statics, so they only
 * work when NGUI calls them during an event.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// MonoBehaviour that connects one set of NGUI controls to the enemy AI's correction flags and
/// enemyStats tuning values. It keeps no per-row state of its own. Every handler finds the row it
/// edits again from the name of the control that fired it, so one component can serve every row of
/// the settings panel. The methods are public or private because NGUI calls some of them from
/// inspector-wired buttons and toggles, while others are subscribed in code by OpenTunCorr.
/// </summary>
public class TuningCorrection : MonoBehaviour
{
    //----all correction----
    public Transform tunCorPrefab;
    /// <summary>
    /// Latest clone of tunCorPrefab. Each OpenTunCorr call assigns a new clone here, so the field
    /// only ever refers to the most recent editor opened.
    /// </summary>
    private Transform tunCor;
    /// <summary>
    /// Background sprite of the settings panel that holds the current editor. OpenTunCorr resizes
    /// it to a height of 700, resizes its BoxCollider to match, and moves it so that it stays
    /// within the fixed 1024 by 768 bounds checked there.
    /// </summary>
    private Transform panel;
    /// <summary>
    /// Enemy fighter AI that every handler reads and writes. Its correction params objects hold the
    /// per-rule booleans, and ai.fighter.enemyStats holds the per-stat abs, offset, random, limit
    /// and offset numbers. It stays null until Init runs, and any handler called before that throws
    /// a NullReferenceException.
    /// </summary>
    private GamePlayAI ai;   

    /// <summary>
    /// Caches the AI of the current enemy fighter. GameplayController.runtime and its fighters must
    /// already exist when this is called. If the enemy fighter changes later, Init has to be called
    /// again, because ai is not looked up a second time anywhere else.
    /// </summary>
    public void Init()
    {
        ai = GameplayController.runtime.fighters.enemyFighter.ai;       
    }
    /// <summary>
    /// NGUI toggle callback that opens the editor for one stat row. Order matters here: the panel
    /// is found, the clone is parented and named, the panel is resized and clamped on screen, the
    /// controls are filled from the AI, and only then are the change handlers subscribed. Because
    /// the handlers are added after the values are set, filling the controls does not call the
    /// handlers added here or write anything back to the AI.
    /// </summary>
    public void OpenTunCorr()
    {
        // The toggle fires on both check and uncheck. Returning while it is off means unchecking
        // does nothing in this method, so any editor already opened stays where it is.
        if (!UIToggle.current.value)
            return;

        // The settings panel is a named child of the clicked toggle, and the sprite that receives
        // the editor is that panel's first child. FindChild returns null if no child named
        // PanelTweakSettings exists, and GetChild(0) then throws.
        panel = UIToggle.current.transform.FindChild("PanelTweakSettings").GetChild(0);
        // Clones the prefab. The cast with as yields null if the clone is not a Transform, which
        // would make the following assignments throw.
        tunCor = Instantiate(tunCorPrefab) as Transform;
        // Setting Transform.parent keeps the world transform, so Unity recalculates the local
        // scale and position. That is why both are reset right after, so the clone sits at the
        // panel's origin at its authored size.
        tunCor.parent = panel;
        tunCor.localScale = Vector3.one;
        tunCor.localPosition = Vector2.zero;
        // Gives the clone the same name as the toggle's parent row, for example prefix_Speed. The
        // handlers below read their key from the name of their control's parent, so controls
        // placed directly under this clone resolve the same key as the row that opened it.
        tunCor.name = UIToggle.current.transform.parent.name;
        // Enlarges the panel sprite so it can hold the editor. The same 700 is used for the
        // collider height below and is read back as panelHeight for the vertical clamp, so these
        // three have to change together.
        panel.GetComponent<UISprite>().height = 700;
        // The collider is cast to BoxCollider so its size and center can be changed. A collider of
        // another type makes bc null, and the next line throws.
        BoxCollider bc = panel.GetComponent<Collider>() as BoxCollider;
        // Vector3 is a struct, so the size is copied out, edited and assigned back. Writing
        // bc.size.y directly would not compile.
        Vector3 newSize = bc.size;
        newSize.y = 700;
        bc.size = newSize;
        Vector3 newCenter = bc.center;
        // Setting the center to minus half of the 700 height makes the collider span local y from
        // 0 down to -700. Clicks then land on the whole sprite below its origin. With a height of
        // 700 the span is 0 to -700, and the sprite covers the same area if its origin is at its
        // top edge.
        newCenter.y = -350;
        bc.center = newCenter;
        // Approximates the panel's position in a shared frame by adding up its own localPosition
        // and those of four ancestors. Rotation and scale of those ancestors are ignored. The
        // hierarchy must be at least five levels deep above the panel, or one of the parent
        // references is null and this throws.
        Vector3 realLoc = panel.localPosition + panel.parent.localPosition + panel.parent.parent.localPosition +
                                              panel.parent.parent.parent.localPosition + panel.parent.parent.parent.parent.localPosition;
        // Width and height are read after the height was set to 700 above, so panelHeight holds
        // the enlarged size and the bottom-edge check uses the new extent.
        float panelWidth = panel.GetComponent<UISprite>().width;
        float panelHeight = panel.GetComponent<UISprite>().height;
        // Only the panel's own localPosition is adjusted. The correction found from realLoc is
        // applied to it, which moves the panel by the same amount in the summed frame as long as
        // the ancestors are not scaled.
        Vector3 screenLoc = panel.localPosition;
        // Right-edge check: the panel extends from realLoc.x to the right by its width. Example:
        // realLoc.x 900 and width 300 give a right edge of 1200, which is 176 past 1024, so
        // screenLoc.x is reduced by 176 and the right edge ends at 1024.
        if (realLoc.x + panelWidth > 1024)
        {
            screenLoc.x -= realLoc.x + panelWidth - 1024;  
        } else if (realLoc.x < -1024)
        {
            screenLoc.x += realLoc.x + 1024;
        }  
        // Top-edge check against 768. Example: realLoc.y 800 makes 768 - 800 = -32, so the panel
        // moves down 32 units and its top sits at 768.
        if (realLoc.y > 768)
        {
            screenLoc.y += 768 - realLoc.y;    
        } else if (realLoc.y - panelHeight < -768)
        {
            // Bottom-edge check, with the panel extending down from realLoc.y by its height.
            // Example: realLoc.y -100 and height 700 give a bottom of -800. The subtracted amount
            // is 768 - 100 - 700 = -32, so the panel moves up 32 and its bottom sits at -768. The
            // else-if means that when the top has already been clamped, the bottom is not checked.
            screenLoc.y -= 768 + realLoc.y - panelHeight;                  
        }
        // Writes the corrected position once, after both axes have been worked out.
        panel.localPosition = screenLoc;
        // The controls are reached through the clone's TunCorElement. Every field used below, such
        // as reverseCorrection, randomSource and absToggle, must be assigned on the prefab, or the
        // first access to a missing one throws.
        TunCorElement elem = tunCor.GetComponent<TunCorElement>();
        // Stores the toggle that opened this editor on the element, so that TunCorElement can
        // refer back to it later.
        elem.showTog = UIToggle.current;
        // The row key is the second underscore-separated part of the row name. prefix_Speed gives
        // Speed, and a_b_c gives b. A name without an underscore makes index 1 out of range and
        // throws. A key that matches no case below leaves the controls at their prefab values,
        // while the handlers are still subscribed.
        string toggleName = UIToggle.current.transform.parent.name.Split('_')[1];
        // Each case fills the same twenty controls for one stat. Nine rule toggles receive that
        // stat's flag from the nine correction params objects. The abs and offset toggles receive
        // enemyStats booleans. Seven sliders receive enemyStats numbers rescaled into 0..1. The
        // divisions use float literals, so integer fields are not truncated: 37 / 100.0f gives
        // 0.37, not 0.
        switch (toggleName)
        {
            // BodyHelmetArmour uses the field named armour in each correction params object and
            // the armour_ prefix in enemyStats. A stored armour_random of 45 shows as 0.45.
            // Because UIProgressBar clamps to 0..1, a stored value above 100 shows as a full bar,
            // and moving the bar writes back at most 100.
            case "BodyHelmetArmour":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.armour;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.armour;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.armour;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.armour;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.armour;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.armour;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.armour;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.armour;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.armour;
                elem.absToggle.value = ai.fighter.enemyStats.armour_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.armour_offset;
                elem.randomSource.value = ai.fighter.enemyStats.armour_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.armour_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.armour_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.armour_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.armour_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.armour_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.armour_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.armour_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // ShieldArmour uses shieldArmour in both sources. The minimum limit is stored as a
            // non-positive number and divided by -100, so a stored -30 shows as 0.3. A positive
            // stored minimum would give a negative value, which the slider clamps to 0.
            case "ShieldArmour":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.shieldArmour;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.shieldArmour;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.shieldArmour;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.shieldArmour;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.shieldArmour;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.shieldArmour;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.shieldArmour;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.shieldArmour;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.shieldArmour;
                elem.absToggle.value = ai.fighter.enemyStats.shieldArmour_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.shieldArmour_offset;
                elem.randomSource.value = ai.fighter.enemyStats.shieldArmour_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.shieldArmour_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.shieldArmour_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.shieldArmour_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.shieldArmour_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.shieldArmour_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.shieldArmour_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.shieldArmour_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The Attack1Power key uses the params field attack and the enemyStats prefix
            // attackPower_. The key, the params field and the stats prefix are three different
            // names, so a new stat row needs all three mapped the same way in every handler.
            case "Attack1Power":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.attack;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.attack;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.attack;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.attack;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.attack;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.attack;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.attack;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.attack;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.attack;
                elem.absToggle.value = ai.fighter.enemyStats.attackPower_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.attackPower_offset;
                elem.randomSource.value = ai.fighter.enemyStats.attackPower_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.attackPower_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.attackPower_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.attackPower_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.attackPower_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.attackPower_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.attackPower_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.attackPower_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Speed uses matching names in both sources. Local offsets range from -100 to 100 and
            // map linearly onto the slider through (v + 100) / 200. A stored 20 shows as 0.6, -100
            // as 0, and 100 as 1.
            case "Speed":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.speed;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.speed;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.speed;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.speed;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.speed;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.speed;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.speed;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.speed;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.speed;
                elem.absToggle.value = ai.fighter.enemyStats.speed_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.speed_offset;
                elem.randomSource.value = ai.fighter.enemyStats.speed_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.speed_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.speed_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.speed_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.speed_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.speed_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.speed_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.speed_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // BlockRatio maps directly to blockRatio fields. The maximum limit uses a plain /100,
            // so a stored 80 shows as 0.8. This is the mirror of minLimit, which divides by -100
            // because its stored value is negative.
            case "BlockRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.blockRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.blockRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.blockRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.blockRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.blockRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.blockRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.blockRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.blockRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.blockRatio;
                elem.absToggle.value = ai.fighter.enemyStats.blockRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.blockRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.blockRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.blockRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.blockRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.blockRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.blockRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.blockRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.blockRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.blockRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // BlockFrequency maps to blockFrequency fields. rules_k is copied with no scaling. It
            // must already lie in 0..1 to show faithfully, because the slider clamps larger values
            // and SetRulesK later writes the clamped value back.
            case "BlockFrequency":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.blockFrequency;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.blockFrequency;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.blockFrequency;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.blockFrequency;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.blockFrequency;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.blockFrequency;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.blockFrequency;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.blockFrequency;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.blockFrequency;
                elem.absToggle.value = ai.fighter.enemyStats.blockFrequency_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.blockFrequency_offset;
                elem.randomSource.value = ai.fighter.enemyStats.blockFrequency_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.blockFrequency_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.blockFrequency_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.blockFrequency_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.blockFrequency_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.blockFrequency_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.blockFrequency_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.blockFrequency_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // StayOnBlockMin maps to stayOnBlockMin fields. The rule-7 offset uses the same (v +
            // 100) / 200 mapping as localOffset, so a stored -50 shows as 0.25, and
            // SetRule7LocalOffset turns 0.25 back into round(50) - 100 = -50.
            case "StayOnBlockMin":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.stayOnBlockMin;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.stayOnBlockMin;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.stayOnBlockMin;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.stayOnBlockMin;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.stayOnBlockMin;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.stayOnBlockMin;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.stayOnBlockMin;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.stayOnBlockMin;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.stayOnBlockMin;
                elem.absToggle.value = ai.fighter.enemyStats.stayOnBlockMin_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.stayOnBlockMin_offset;
                elem.randomSource.value = ai.fighter.enemyStats.stayOnBlockMin_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.stayOnBlockMin_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.stayOnBlockMin_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.stayOnBlockMin_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.stayOnBlockMin_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.stayOnBlockMin_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.stayOnBlockMin_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.stayOnBlockMin_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // StayOnBlockMax maps to stayOnBlockMax fields. randomLimit and randomActual use the
            // same /100 scale as randomSource. A stored randomActual of 12 shows as 0.12, and
            // SetRandomActual turns it back into round(12) = 12.
            case "StayOnBlockMax":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.stayOnBlockMax;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.stayOnBlockMax;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.stayOnBlockMax;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.stayOnBlockMax;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.stayOnBlockMax;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.stayOnBlockMax;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.stayOnBlockMax;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.stayOnBlockMax;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.stayOnBlockMax;
                elem.absToggle.value = ai.fighter.enemyStats.stayOnBlockMax_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.stayOnBlockMax_offset;
                elem.randomSource.value = ai.fighter.enemyStats.stayOnBlockMax_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.stayOnBlockMax_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.stayOnBlockMax_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.stayOnBlockMax_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.stayOnBlockMax_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.stayOnBlockMax_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.stayOnBlockMax_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.stayOnBlockMax_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // AttackRatio maps to attackRatio fields. The nine rule toggles are filled in a fixed
            // order here, but order does not matter because no handler is attached yet, so setting
            // one toggle cannot affect another.
            case "AttackRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.attackRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.attackRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.attackRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.attackRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.attackRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.attackRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.attackRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.attackRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.attackRatio;
                elem.absToggle.value = ai.fighter.enemyStats.attackRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.attackRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.attackRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.attackRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.attackRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.attackRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.attackRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.attackRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.attackRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.attackRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // AttackFrequency maps to attackFrequency fields. The abs and offset toggles get their
            // booleans directly. When the user later changes them, SetAbs and SetOffset write them
            // back and ask the AI to rebuild from the source stats.
            case "AttackFrequency":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.attackFrequency;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.attackFrequency;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.attackFrequency;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.attackFrequency;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.attackFrequency;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.attackFrequency;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.attackFrequency;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.attackFrequency;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.attackFrequency;
                elem.absToggle.value = ai.fighter.enemyStats.attackFrequency_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.attackFrequency_offset;
                elem.randomSource.value = ai.fighter.enemyStats.attackFrequency_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.attackFrequency_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.attackFrequency_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.attackFrequency_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.attackFrequency_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.attackFrequency_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.attackFrequency_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.attackFrequency_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // AttacksIgnoreRestrictRatio maps to attacksIgnoreRestrictRatio fields. The string
            // must match the second part of the row's GameObject name exactly, with the same case,
            // because switch on a string compares by ordinal equality.
            case "AttacksIgnoreRestrictRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.attacksIgnoreRestrictRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.attacksIgnoreRestrictRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.attacksIgnoreRestrictRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.attacksIgnoreRestrictRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.attacksIgnoreRestrictRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.attacksIgnoreRestrictRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.attacksIgnoreRestrictRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.attacksIgnoreRestrictRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.attacksIgnoreRestrictRatio;
                elem.absToggle.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.attacksIgnoreRestrictRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.attacksIgnoreRestrictRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.attacksIgnoreRestrictRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Attacks1Ratio maps to attacks1Ratio fields. A stored maxLimit of 100 shows as a full
            // bar. A stored 150 would show as 1.5, be clamped to 1, and be written back as 100 on
            // the next change.
            case "Attacks1Ratio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.attacks1Ratio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.attacks1Ratio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.attacks1Ratio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.attacks1Ratio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.attacks1Ratio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.attacks1Ratio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.attacks1Ratio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.attacks1Ratio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.attacks1Ratio;
                elem.absToggle.value = ai.fighter.enemyStats.attacks1Ratio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.attacks1Ratio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.attacks1Ratio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.attacks1Ratio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.attacks1Ratio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.attacks1Ratio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.attacks1Ratio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.attacks1Ratio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.attacks1Ratio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.attacks1Ratio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Attacks2Ratio maps to attacks2Ratio fields. A stored minLimit of -100 shows as 1,
            // the largest magnitude the slider can represent.
            case "Attacks2Ratio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.attacks2Ratio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.attacks2Ratio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.attacks2Ratio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.attacks2Ratio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.attacks2Ratio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.attacks2Ratio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.attacks2Ratio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.attacks2Ratio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.attacks2Ratio;
                elem.absToggle.value = ai.fighter.enemyStats.attacks2Ratio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.attacks2Ratio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.attacks2Ratio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.attacks2Ratio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.attacks2Ratio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.attacks2Ratio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.attacks2Ratio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.attacks2Ratio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.attacks2Ratio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.attacks2Ratio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The key is UnbreakableAttackRatio in the singular, but both the params field and the
            // stats prefix are unbreakableAttacksRatio in the plural. The same spelling appears in
            // every handler's case for this row.
            case "UnbreakableAttackRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.unbreakableAttacksRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.unbreakableAttacksRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.unbreakableAttacksRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.unbreakableAttacksRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.unbreakableAttacksRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.unbreakableAttacksRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.unbreakableAttacksRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.unbreakableAttacksRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.unbreakableAttacksRatio;
                elem.absToggle.value = ai.fighter.enemyStats.unbreakableAttacksRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.unbreakableAttacksRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.unbreakableAttacksRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.unbreakableAttacksRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.unbreakableAttacksRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.unbreakableAttacksRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.unbreakableAttacksRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.unbreakableAttacksRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.unbreakableAttacksRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.unbreakableAttacksRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // ReactionRatio maps to reactionRatio fields. A stored localOffset of 0 shows as 0.5,
            // the middle of the bar, which SetLocalOffset turns back into round(100) - 100 = 0.
            case "ReactionRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.reactionRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.reactionRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.reactionRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.reactionRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.reactionRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.reactionRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.reactionRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.reactionRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.reactionRatio;
                elem.absToggle.value = ai.fighter.enemyStats.reactionRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.reactionRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.reactionRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.reactionRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.reactionRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.reactionRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.reactionRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.reactionRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.reactionRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.reactionRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // ReactionIgnoreRestrictRatio maps to reactionIgnoreRestrictRatio fields. As in every
            // case, the flag read from each params object is a bool assigned to UIToggle.value, so
            // params fields and toggles correspond one to one.
            case "ReactionIgnoreRestrictRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.reactionIgnoreRestrictRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.reactionIgnoreRestrictRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.reactionIgnoreRestrictRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.reactionIgnoreRestrictRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.reactionIgnoreRestrictRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.reactionIgnoreRestrictRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.reactionIgnoreRestrictRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.reactionIgnoreRestrictRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.reactionIgnoreRestrictRatio;
                elem.absToggle.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.reactionIgnoreRestrictRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.reactionIgnoreRestrictRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.reactionIgnoreRestrictRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // ReactionBlockRatio maps to reactionBlockRatio fields. A stored randomSource of 0
            // shows as an empty bar. Because of the clamp, a negative stored value also shows as
            // empty.
            case "ReactionBlockRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.reactionBlockRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.reactionBlockRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.reactionBlockRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.reactionBlockRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.reactionBlockRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.reactionBlockRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.reactionBlockRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.reactionBlockRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.reactionBlockRatio;
                elem.absToggle.value = ai.fighter.enemyStats.reactionBlockRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.reactionBlockRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.reactionBlockRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.reactionBlockRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.reactionBlockRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.reactionBlockRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.reactionBlockRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.reactionBlockRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.reactionBlockRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.reactionBlockRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // ReactionAttackRatio maps to reactionAttackRatio fields in both sources. The two
            // cases that follow shorten the stats prefix, so this case is the last reaction-attack
            // row whose key, params field and stats prefix all share the Ratio suffix.
            case "ReactionAttackRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.reactionAttackRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.reactionAttackRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.reactionAttackRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.reactionAttackRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.reactionAttackRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.reactionAttackRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.reactionAttackRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.reactionAttackRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.reactionAttackRatio;
                elem.absToggle.value = ai.fighter.enemyStats.reactionAttackRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.reactionAttackRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.reactionAttackRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.reactionAttackRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.reactionAttackRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.reactionAttackRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.reactionAttackRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.reactionAttackRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.reactionAttackRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.reactionAttackRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The params field reactionAttack1Ratio keeps the Ratio suffix, but the stats prefix
            // drops it and becomes reactionAttack1_. SetAbs, SetOffset and the slider handlers use
            // the same shortened prefix for this key.
            case "ReactionAttack1Ratio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.reactionAttack1Ratio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.reactionAttack1Ratio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.reactionAttack1Ratio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.reactionAttack1Ratio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.reactionAttack1Ratio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.reactionAttack1Ratio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.reactionAttack1Ratio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.reactionAttack1Ratio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.reactionAttack1Ratio;
                elem.absToggle.value = ai.fighter.enemyStats.reactionAttack1_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.reactionAttack1_offset;
                elem.randomSource.value = ai.fighter.enemyStats.reactionAttack1_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.reactionAttack1_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.reactionAttack1_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.reactionAttack1_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.reactionAttack1_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.reactionAttack1_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.reactionAttack1_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.reactionAttack1_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Same shortening as the previous row: the params field is reactionAttack2Ratio and
            // the stats prefix is reactionAttack2_. A stored rule7 offset of 100 shows as a full
            // bar.
            case "ReactionAttack2Ratio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.reactionAttack2Ratio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.reactionAttack2Ratio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.reactionAttack2Ratio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.reactionAttack2Ratio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.reactionAttack2Ratio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.reactionAttack2Ratio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.reactionAttack2Ratio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.reactionAttack2Ratio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.reactionAttack2Ratio;
                elem.absToggle.value = ai.fighter.enemyStats.reactionAttack2_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.reactionAttack2_offset;
                elem.randomSource.value = ai.fighter.enemyStats.reactionAttack2_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.reactionAttack2_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.reactionAttack2_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.reactionAttack2_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.reactionAttack2_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.reactionAttack2_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.reactionAttack2_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.reactionAttack2_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The params field is reactionUseAIForceRatio, but the stats prefix drops the reaction
            // part and is useAIForceRatio_. Every handler's case for this key uses that same
            // shortened stats name.
            case "ReactionUseAIForceRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.reactionUseAIForceRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.reactionUseAIForceRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.reactionUseAIForceRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.reactionUseAIForceRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.reactionUseAIForceRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.reactionUseAIForceRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.reactionUseAIForceRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.reactionUseAIForceRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.reactionUseAIForceRatio;
                elem.absToggle.value = ai.fighter.enemyStats.useAIForceRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.useAIForceRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.useAIForceRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.useAIForceRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.useAIForceRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.useAIForceRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.useAIForceRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.useAIForceRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.useAIForceRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.useAIForceRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // RestrictRatio maps to restrictRatio fields. A stored randomLimit of 100 shows as 1.
            // Anything above that is clamped to 1 and written back as 100 once the slider is
            // touched.
            case "RestrictRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.restrictRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.restrictRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.restrictRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.restrictRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.restrictRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.restrictRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.restrictRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.restrictRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.restrictRatio;
                elem.absToggle.value = ai.fighter.enemyStats.restrictRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.restrictRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.restrictRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.restrictRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.restrictRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.restrictRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.restrictRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.restrictRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.restrictRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.restrictRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The params field is maxSameAttacks, while the stats fields carry the longer prefix
            // maxSameAttacksPerOneTime_. The slider scaling is the same as for the ratio rows,
            // even though this row's name suggests a count.
            case "MaxSameAttacks":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxSameAttacks;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxSameAttacks;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxSameAttacks;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxSameAttacks;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxSameAttacks;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxSameAttacks;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxSameAttacks;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxSameAttacks;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxSameAttacks;
                elem.absToggle.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxSameAttacksPerOneTime_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxSameAttacksPerOneTime_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxSameAttacksPerOneTime_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The params field is maxAttacks1, while the stats prefix is maxAttacks1PerOneTime_. A
            // stored localOffset of 30 shows as 130 / 200 = 0.65.
            case "MaxAttacks1":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxAttacks1;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxAttacks1;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxAttacks1;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxAttacks1;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxAttacks1;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxAttacks1;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxAttacks1;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxAttacks1;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxAttacks1;
                elem.absToggle.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxAttacks1PerOneTime_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxAttacks1PerOneTime_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxAttacks1PerOneTime_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The params field is maxAttacks2, while the stats prefix is maxAttacks2PerOneTime_. A
            // stored minLimit of -5 shows as 0.05.
            case "MaxAttacks2":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxAttacks2;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxAttacks2;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxAttacks2;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxAttacks2;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxAttacks2;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxAttacks2;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxAttacks2;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxAttacks2;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxAttacks2;
                elem.absToggle.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxAttacks2PerOneTime_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxAttacks2PerOneTime_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxAttacks2PerOneTime_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The params field is maxBlockAttacks, while the stats prefix is
            // maxBlockAttacksPerOneTime_. A stored maxLimit of 25 shows as 0.25.
            case "MaxBlockAttacks":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxBlockAttacks;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxBlockAttacks;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxBlockAttacks;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxBlockAttacks;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxBlockAttacks;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxBlockAttacks;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxBlockAttacks;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxBlockAttacks;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxBlockAttacks;
                elem.absToggle.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxBlockAttacksPerOneTime_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxBlockAttacksPerOneTime_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxBlockAttacksPerOneTime_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // The params field is maxReactionAttacks, while the stats prefix is
            // maxReactionAttacksPerOneTime_. This is the last PerOneTime row. The following rows
            // use matching names again.
            case "MaxReactionAttacks":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxReactionAttacks;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxReactionAttacks;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxReactionAttacks;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxReactionAttacks;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxReactionAttacks;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxReactionAttacks;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxReactionAttacks;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxReactionAttacks;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxReactionAttacks;
                elem.absToggle.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxReactionAttacksPerOneTime_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxReactionAttacksPerOneTime_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxReactionAttacksPerOneTime_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // MissedHitsRatio maps to missedHitsRatio fields. A stored randomActual of 50 shows as
            // 0.5.
            case "MissedHitsRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.missedHitsRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.missedHitsRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.missedHitsRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.missedHitsRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.missedHitsRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.missedHitsRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.missedHitsRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.missedHitsRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.missedHitsRatio;
                elem.absToggle.value = ai.fighter.enemyStats.missedHitsRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.missedHitsRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.missedHitsRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.missedHitsRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.missedHitsRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.missedHitsRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.missedHitsRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.missedHitsRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.missedHitsRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.missedHitsRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // MaxMissedHits maps to maxMissedHits fields. The next rows (MHBlockRatio through
            // MHUseAIForce) use the lower-case mh prefix in both sources, while their keys start
            // with MH.
            case "MaxMissedHits":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxMissedHits;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxMissedHits;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxMissedHits;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxMissedHits;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxMissedHits;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxMissedHits;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxMissedHits;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxMissedHits;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxMissedHits;
                elem.absToggle.value = ai.fighter.enemyStats.maxMissedHits_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxMissedHits_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxMissedHits_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxMissedHits_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxMissedHits_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxMissedHits_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxMissedHits_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxMissedHits_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxMissedHits_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxMissedHits_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Key MHBlockRatio, fields mhBlockRatio. Only the case of the leading letters differs
            // between the key and the field names, and the key must keep the upper-case MH to
            // match the GameObject name.
            case "MHBlockRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.mhBlockRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.mhBlockRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.mhBlockRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.mhBlockRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.mhBlockRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.mhBlockRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.mhBlockRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.mhBlockRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.mhBlockRatio;
                elem.absToggle.value = ai.fighter.enemyStats.mhBlockRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.mhBlockRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.mhBlockRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.mhBlockRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.mhBlockRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.mhBlockRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.mhBlockRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.mhBlockRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.mhBlockRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.mhBlockRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Key MHAttackRatio, fields mhAttackRatio. A stored rule7 offset of -20 shows as 80 /
            // 200 = 0.4.
            case "MHAttackRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.mhAttackRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.mhAttackRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.mhAttackRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.mhAttackRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.mhAttackRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.mhAttackRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.mhAttackRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.mhAttackRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.mhAttackRatio;
                elem.absToggle.value = ai.fighter.enemyStats.mhAttackRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.mhAttackRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.mhAttackRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.mhAttackRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.mhAttackRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.mhAttackRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.mhAttackRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.mhAttackRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.mhAttackRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.mhAttackRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Key MHReactionRatio, fields mhReactionRatio. A stored randomSource of 100 shows as a
            // full bar.
            case "MHReactionRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.mhReactionRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.mhReactionRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.mhReactionRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.mhReactionRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.mhReactionRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.mhReactionRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.mhReactionRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.mhReactionRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.mhReactionRatio;
                elem.absToggle.value = ai.fighter.enemyStats.mhReactionRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.mhReactionRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.mhReactionRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.mhReactionRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.mhReactionRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.mhReactionRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.mhReactionRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.mhReactionRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.mhReactionRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.mhReactionRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Key MHUseAIForce, fields mhUseAIForce. Unlike ReactionUseAIForceRatio, this key has
            // no Ratio suffix, and the stats prefix keeps its mh part.
            case "MHUseAIForce":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.mhUseAIForce;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.mhUseAIForce;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.mhUseAIForce;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.mhUseAIForce;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.mhUseAIForce;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.mhUseAIForce;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.mhUseAIForce;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.mhUseAIForce;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.mhUseAIForce;
                elem.absToggle.value = ai.fighter.enemyStats.mhUseAIForce_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.mhUseAIForce_offset;
                elem.randomSource.value = ai.fighter.enemyStats.mhUseAIForce_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.mhUseAIForce_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.mhUseAIForce_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.mhUseAIForce_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.mhUseAIForce_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.mhUseAIForce_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.mhUseAIForce_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.mhUseAIForce_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // MaxMissedHitsB maps to maxMissedHitsB fields. The rows that follow use the
            // lower-case mhb prefix, with the keys starting MHB.
            case "MaxMissedHitsB":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxMissedHitsB;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxMissedHitsB;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxMissedHitsB;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxMissedHitsB;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxMissedHitsB;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxMissedHitsB;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxMissedHitsB;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxMissedHitsB;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxMissedHitsB;
                elem.absToggle.value = ai.fighter.enemyStats.maxMissedHitsB_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxMissedHitsB_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxMissedHitsB_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxMissedHitsB_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxMissedHitsB_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxMissedHitsB_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxMissedHitsB_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxMissedHitsB_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxMissedHitsB_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxMissedHitsB_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Key MHBAttackRatio, fields mhbAttackRatio. A stored maxLimit of 60 shows as 0.6.
            case "MHBAttackRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.mhbAttackRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.mhbAttackRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.mhbAttackRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.mhbAttackRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.mhbAttackRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.mhbAttackRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.mhbAttackRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.mhbAttackRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.mhbAttackRatio;
                elem.absToggle.value = ai.fighter.enemyStats.mhbAttackRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.mhbAttackRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.mhbAttackRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.mhbAttackRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.mhbAttackRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.mhbAttackRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.mhbAttackRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.mhbAttackRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.mhbAttackRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.mhbAttackRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Key MHBReactionRatio, fields mhbReactionRatio. A stored minLimit of 0 shows as an
            // empty bar.
            case "MHBReactionRatio":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.mhbReactionRatio;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.mhbReactionRatio;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.mhbReactionRatio;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.mhbReactionRatio;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.mhbReactionRatio;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.mhbReactionRatio;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.mhbReactionRatio;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.mhbReactionRatio;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.mhbReactionRatio;
                elem.absToggle.value = ai.fighter.enemyStats.mhbReactionRatio_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.mhbReactionRatio_offset;
                elem.randomSource.value = ai.fighter.enemyStats.mhbReactionRatio_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.mhbReactionRatio_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.mhbReactionRatio_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.mhbReactionRatio_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.mhbReactionRatio_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.mhbReactionRatio_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.mhbReactionRatio_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.mhbReactionRatio_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // Key MHBUseAIForce, fields mhbUseAIForce. A stored localOffset of 100 shows as a full
            // bar.
            case "MHBUseAIForce":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.mhbUseAIForce;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.mhbUseAIForce;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.mhbUseAIForce;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.mhbUseAIForce;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.mhbUseAIForce;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.mhbUseAIForce;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.mhbUseAIForce;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.mhbUseAIForce;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.mhbUseAIForce;
                elem.absToggle.value = ai.fighter.enemyStats.mhbUseAIForce_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.mhbUseAIForce_offset;
                elem.randomSource.value = ai.fighter.enemyStats.mhbUseAIForce_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.mhbUseAIForce_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.mhbUseAIForce_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.mhbUseAIForce_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.mhbUseAIForce_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.mhbUseAIForce_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.mhbUseAIForce_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.mhbUseAIForce_rule7_localOffset + 100.0f) / 200.0f;
                break;
            // MaxMissedHitsA maps to maxMissedHitsA fields. It is the last key. Any other name
            // falls through the switch without changing the controls.
            case "MaxMissedHitsA":
                elem.reverseCorrection.value = ai.reverseCorrectionParams.maxMissedHitsA;
                elem.bfRatingCorrection.value = ai.bfRatingCorrectionParams.maxMissedHitsA;
                elem.profileLifeCorrection.value = ai.profileLifeCorrectionParams.maxMissedHitsA;
                elem.bfHistoryCorrection.value = ai.bfHistoryCorrectionParams.maxMissedHitsA;
                elem.analyzeCorrection.value = ai.analyzeCorrectionParams.maxMissedHitsA;
                elem.profileBlockTimeCorrection.value = ai.profileBlockTimeCorrectionParams.maxMissedHitsA;
                elem.profileSameAttackCorrection.value = ai.profileSameAttackCorrectionParams.maxMissedHitsA;
                elem.profileSameTypeSuccessfullAttackCorrection.value = ai.profileSameTypeSuccessfullAttackCorrectionParams.maxMissedHitsA;
                elem.enemyLifeLimitCorrection.value = ai.enemyLifeLimitCorrectionParams.maxMissedHitsA;
                elem.absToggle.value = ai.fighter.enemyStats.maxMissedHitsA_abs;
                elem.offsetToggle.value = ai.fighter.enemyStats.maxMissedHitsA_offset;
                elem.randomSource.value = ai.fighter.enemyStats.maxMissedHitsA_random / 100.0f;
                elem.randomLimit.value = ai.fighter.enemyStats.maxMissedHitsA_randomLimit / 100.0f;
                elem.randomActual.value = ai.fighter.enemyStats.maxMissedHitsA_randomActual / 100.0f;
                elem.rules_k.value = ai.fighter.enemyStats.maxMissedHitsA_rules_k;
                elem.minLimit.value = ai.fighter.enemyStats.maxMissedHitsA_minLimit / -100.0f;
                elem.maxLimit.value = ai.fighter.enemyStats.maxMissedHitsA_maxLimit / 100.0f;
                elem.localOffset.value = (ai.fighter.enemyStats.maxMissedHitsA_localOffset + 100.0f) / 200.0f;
                elem.rule7_localOffset.value = (ai.fighter.enemyStats.maxMissedHitsA_rule7_localOffset + 100.0f) / 200.0f;
                break;
        }
        // Every rule toggle shares SetCorrParam. That handler tells the rules apart by the
        // toggle's own GameObject name, such as Rule1 or BF1_Rule, and finds the stat row from the
        // toggle's ancestors.
        EventDelegate.Add(elem.reverseCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.bfRatingCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.bfHistoryCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.profileLifeCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.analyzeCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.enemyLifeLimitCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.profileAttackFreqCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.profileBlockTimeCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.profileSameAttackCorrection.onChange, SetCorrParam);
        EventDelegate.Add(elem.profileSameTypeSuccessfullAttackCorrection.onChange, SetCorrParam);

        // Each slider gets its own handler, because each field has its own scale: /100 for the
        // random values, negated for minLimit, and (v + 100) / 200 for both offsets. Each handler
        // also refreshes its NamedSlider label.
        EventDelegate.Add(elem.randomSource.onChange, SetRandomSource);
        EventDelegate.Add(elem.randomLimit.onChange, SetRandomLimit);
        EventDelegate.Add(elem.randomActual.onChange, SetRandomActual);
        EventDelegate.Add(elem.rules_k.onChange, SetRulesK);
        EventDelegate.Add(elem.minLimit.onChange, SetMinLimit);
        EventDelegate.Add(elem.maxLimit.onChange, SetMaxLimit);
        EventDelegate.Add(elem.localOffset.onChange, SetLocalOffset);
        EventDelegate.Add(elem.rule7_localOffset.onChange, SetRule7LocalOffset);

        // The abs and offset toggles write enemyStats booleans and make the AI rebuild from the
        // source stats, unlike the rule toggles, which only change correction flags.
        EventDelegate.Add(elem.absToggle.onChange, SetAbs);
        EventDelegate.Add(elem.offsetToggle.onChange, SetOffset);
    }

    /// <summary>
    /// Flips a string of 0/1 flags as a whole. If any 1 and any 0 are both present, or if no 1 is
    /// present, all zeros become ones. Only a string of ones with no zeros becomes all zeros.
    /// Examples: 101 gives 111, 000 gives 111, 111 gives 000. Characters other than 0 and 1 pass
    /// through unchanged.
    /// </summary>
    private string CheckSTR (string str)
    {
        // Contains here is a plain substring search, so a single 1 anywhere is enough to enter
        // this branch.
        if (str.Contains("1"))
        {
            // Mixed flags are treated as not all on and are switched fully on. A partially set
            // rule therefore goes to all set first, and only the next call clears it.
            if (str.Contains("0"))
            {
                str = str.Replace('0', '1');
            }
            else
            {
                // All ones with no zero: every 1 is replaced, giving all zeros.
                str = str.Replace('1', '0');
            }
        }
        else
        {
            // No 1 at all, which covers all zeros and an empty string. Zeros become ones, and an
            // empty string comes back empty.
            str = str.Replace('0', '1');
        }
        return str;
    }

    /// <summary>
    /// Button handler that sets or clears one rule for every stat at once. It turns a correction
    /// params object into its SQLSaver string, flips the string with CheckSTR, and parses it back
    /// into the same AI field through out. How the string is laid out depends entirely on SQLSaver.
    /// The editor controls are not refreshed here, so any open editor keeps showing the previous
    /// flags.
    /// </summary>
    public void SetAllCorrParams()
    {        
        // The button's GameObject name chooses the params object, using the same names as the rule
        // toggles in SetCorrParam. A button name that matches no case does nothing.
        // UIButton.current is only set while NGUI is dispatching the click.
        switch (UIButton.current.name)
        {
            case "Rule1":
                // The string comes from the current params and the result goes straight back into
                // the same field. Example: a rule that is set for only some stats becomes set for
                // all of them after one click and cleared for all after the next.
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.profileLifeCorrectionParams)), out ai.profileLifeCorrectionParams);
                break;
            case "Rule2":
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.analyzeCorrectionParams)), out ai.analyzeCorrectionParams);
                break;
            case "Rule3":
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.analyzeCorrectionParams)), out ai.analyzeCorrectionParams);
                break;
            case "Rule4":
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.profileBlockTimeCorrectionParams)), out ai.profileBlockTimeCorrectionParams);
                break;
            case "Rule5":
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.profileSameAttackCorrectionParams)), out ai.profileSameAttackCorrectionParams);
                break;
            case "Rule6":
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.profileSameTypeSuccessfullAttackCorrectionParams)), out ai.profileSameTypeSuccessfullAttackCorrectionParams);
                break;
            case "Rule7":
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.enemyLifeLimitCorrectionParams)), out ai.enemyLifeLimitCorrectionParams);
                break;
            case "BF1_Rule":
                // The two BF rules map to the rating and history params, the same pairs
                // SetCorrParam uses for BF1_Rule and BF2_Rule.
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.bfRatingCorrectionParams)), out ai.bfRatingCorrectionParams);
                break;
            case "BF2_Rule":
                SQLSaver.stringToAICorr(CheckSTR(SQLSaver.aiCorrToString(ai.bfHistoryCorrectionParams)), out ai.bfHistoryCorrectionParams);
                break;
        }
    }

    /// <summary>
    /// Shared change handler for every rule toggle in an editor. The toggle's own name picks the
    /// correction params object, which is passed by ref so CheckParam writes into the AI's field
    /// itself. It does not call any AI rebuild method, so the changed flag takes effect whenever
    /// the AI next reads those params.
    /// </summary>
    public void SetCorrParam()
    {
        // The toggle's own name, not its parent's, identifies the rule. The stat row is found
        // later, from its ancestors, in CheckParam.
        string toggleName = UIToggle.current.transform.name;
        switch (toggleName)
        {
            case "Rule1":
                CheckParam(UIToggle.current, ref ai.profileLifeCorrectionParams);
                break;
            case "Rule2":
                CheckParam(UIToggle.current, ref ai.analyzeCorrectionParams);
                break;
            case "Rule3":
                CheckParam(UIToggle.current, ref ai.analyzeCorrectionParams);
                break;
            case "Rule4":
                CheckParam(UIToggle.current, ref ai.profileBlockTimeCorrectionParams);
                break;
            case "Rule5":
                CheckParam(UIToggle.current, ref ai.profileSameAttackCorrectionParams);
                break;
            case "Rule6":
                CheckParam(UIToggle.current, ref ai.profileSameTypeSuccessfullAttackCorrectionParams);
                break;
            case "Rule7":
                CheckParam(UIToggle.current, ref ai.enemyLifeLimitCorrectionParams);
                break;
            case "BF1_Rule":
                CheckParam(UIToggle.current, ref ai.bfRatingCorrectionParams);
                break;
            case "BF2_Rule":
                CheckParam(UIToggle.current, ref ai.bfHistoryCorrectionParams);
                break;
            case "RulesCorrectReverse":
                // The reverse rule is the one case CheckParam treats differently, because its
                // toggle sits one level closer to the row object than the other rule toggles.
                CheckParam(UIToggle.current, ref ai.reverseCorrectionParams);
                break;
        }
    }

    /// <summary>
    /// Writes one toggle's state into the boolean for one stat in the given params object. The stat
    /// key is the second underscore-separated part of an ancestor's name. An unknown key changes
    /// nothing, and a name without an underscore throws IndexOutOfRangeException.
    /// </summary>
    private void CheckParam(UIToggle toggle, ref CorrectingParams corParams)
    {
        string toggleName;
        // Decides how far up to look for the row name. Any params object other than the AI's
        // reverse params uses the grandparent, and the reverse params use the parent. A new rule
        // toggle has to sit at the depth its params object expects here.
        if (corParams != ai.reverseCorrectionParams)
        {
            // Grandparent name, for example prefix_Speed, gives Speed.
            toggleName = toggle.transform.parent.parent.name.Split('_')[1];
        }
        else
        {
            // Parent name is used for the reverse rule. Its toggle sits directly under the object
            // that carries the row name.
            toggleName = toggle.transform.parent.name.Split('_')[1];
        }
        // Same key set as the other handlers. Each case assigns to exactly one bool field of
        // corParams, and because corParams is passed by ref, the write lands in the AI's field
        // even if CorrectingParams is a value type.
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // BodyHelmetArmour again maps to the field armour, and Attack1Power, a little
                // further down, to attack, matching how OpenTunCorr filled the toggles.
                corParams.armour = toggle.value;
                break;
            case "ShieldArmour":
                corParams.shieldArmour = toggle.value;
                break;
            case "Attack1Power":
                corParams.attack = toggle.value;
                break;
            case "Speed":
                corParams.speed = toggle.value;
                break;
            case "BlockRatio":
                corParams.blockRatio = toggle.value;
                break;
            case "BlockFrequency":
                corParams.blockFrequency = toggle.value;
                break;
            case "StayOnBlockMin":
                corParams.stayOnBlockMin = toggle.value;
                break;
            case "StayOnBlockMax":
                corParams.stayOnBlockMax = toggle.value;
                break;
            case "AttackRatio":
                corParams.attackRatio = toggle.value;
                break;
            case "AttackFrequency":
                corParams.attackFrequency = toggle.value;
                break;
            case "AttacksIgnoreRestrictRatio":
                corParams.attacksIgnoreRestrictRatio = toggle.value;
                break;
            case "Attacks1Ratio":
                corParams.attacks1Ratio = toggle.value;
                break;
            case "Attacks2Ratio":
                corParams.attacks2Ratio = toggle.value;
                break;
            case "UnbreakableAttackRatio":
                // The plural unbreakableAttacksRatio field is used here too, matching the singular
                // UnbreakableAttackRatio key.
                corParams.unbreakableAttacksRatio = toggle.value;
                break;
            case "ReactionRatio":
                corParams.reactionRatio = toggle.value;
                break;
            case "ReactionIgnoreRestrictRatio":
                corParams.reactionIgnoreRestrictRatio = toggle.value;
                break;
            case "ReactionBlockRatio":
                corParams.reactionBlockRatio = toggle.value;
                break;
            case "ReactionAttackRatio":
                corParams.reactionAttackRatio = toggle.value;
                break;
            case "ReactionAttack1Ratio":
                corParams.reactionAttack1Ratio = toggle.value;
                break;
            case "ReactionAttack2Ratio":
                corParams.reactionAttack2Ratio = toggle.value;
                break;
            case "ReactionUseAIForceRatio":
                // For this key the params field keeps the reaction prefix. Only the enemyStats
                // names drop it.
                corParams.reactionUseAIForceRatio = toggle.value;
                break;
            case "RestrictRatio":
                corParams.restrictRatio = toggle.value;
                break;
            case "MaxSameAttacks":
                // The params fields for the max rows use the short names: maxSameAttacks,
                // maxAttacks1 and so on, without PerOneTime.
                corParams.maxSameAttacks = toggle.value;
                break;
            case "MaxAttacks1":
                corParams.maxAttacks1 = toggle.value;
                break;
            case "MaxAttacks2":
                corParams.maxAttacks2 = toggle.value;
                break;
            case "MaxBlockAttacks":
                corParams.maxBlockAttacks = toggle.value;
                break;
            case "MaxReactionAttacks":
                corParams.maxReactionAttacks = toggle.value;
                break;
            case "MissedHitsRatio":
                corParams.missedHitsRatio = toggle.value;
                break;
            case "MaxMissedHits":
                corParams.maxMissedHits = toggle.value;
                break;
            case "MHBlockRatio":
                corParams.mhBlockRatio = toggle.value;
                break;
            case "MHAttackRatio":
                corParams.mhAttackRatio = toggle.value;
                break;
            case "MHReactionRatio":
                corParams.mhReactionRatio = toggle.value;
                break;
            case "MHUseAIForce":
                corParams.mhUseAIForce = toggle.value;
                break;
            case "MaxMissedHitsB":
                corParams.maxMissedHitsB = toggle.value;
                break;
            case "MHBAttackRatio":
                corParams.mhbAttackRatio = toggle.value;
                break;
            case "MHBReactionRatio":
                corParams.mhbReactionRatio = toggle.value;
                break;
            case "MHBUseAIForce":
                corParams.mhbUseAIForce = toggle.value;
                break;
            case "MaxMissedHitsA":
                corParams.maxMissedHitsA = toggle.value;
                break;
        }
    }

    /// <summary>
    /// Toggle handler for the abs flag of one stat in enemyStats. It writes the flag, then calls
    /// ai.SetAbsFromSource, so the AI rebuilds from the updated stats straight away, not on its
    /// next read.
    /// </summary>
    private void SetAbs()
    {
        UIToggle sender = UIToggle.current;
        // The key comes from the toggle's direct parent, one level closer than the non-reverse
        // rule toggles in CheckParam. prefix_BlockRatio gives BlockRatio.
        string toggleName = sender.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Key BodyHelmetArmour writes armour_abs, and Attack1Power, a little further down,
                // writes attackPower_abs. These are the same prefixes OpenTunCorr read from.
                ai.fighter.enemyStats.armour_abs = sender.value;
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_abs = sender.value;
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_abs = sender.value;
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_abs = sender.value;
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_abs = sender.value;
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_abs = sender.value;
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_abs = sender.value;
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_abs = sender.value;
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_abs = sender.value;
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_abs = sender.value;
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_abs = sender.value;
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_abs = sender.value;
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_abs = sender.value;
                break;
            case "UnbreakableAttackRatio":
                // UnbreakableAttackRatio writes the plural unbreakableAttacksRatio_abs field.
                ai.fighter.enemyStats.unbreakableAttacksRatio_abs = sender.value;
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_abs = sender.value;
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_abs = sender.value;
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_abs = sender.value;
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_abs = sender.value;
                break;
            case "ReactionAttack1Ratio":
                // Both reaction-attack rows write the shortened fields reactionAttack1_abs and
                // reactionAttack2_abs.
                ai.fighter.enemyStats.reactionAttack1_abs = sender.value;
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_abs = sender.value;
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio writes useAIForceRatio_abs, the shortened stats name.
                ai.fighter.enemyStats.useAIForceRatio_abs = sender.value;
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_abs = sender.value;
                break;
            case "MaxSameAttacks":
                // The max rows write the PerOneTime fields, for example
                // maxSameAttacksPerOneTime_abs.
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_abs = sender.value;
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_abs = sender.value;
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_abs = sender.value;
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_abs = sender.value;
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_abs = sender.value;
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_abs = sender.value;
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_abs = sender.value;
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_abs = sender.value;
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_abs = sender.value;
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_abs = sender.value;
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_abs = sender.value;
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_abs = sender.value;
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_abs = sender.value;
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_abs = sender.value;
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_abs = sender.value;
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_abs = sender.value;
                break;
        }
        // Called even when the key matched no case. The AI then rebuilds from unchanged stats,
        // which only repeats the current state.
        ai.SetAbsFromSource();
    }

    /// <summary>
    /// Toggle handler for the offset flag of one stat. It follows SetAbs exactly, using the _offset
    /// fields and ending with SetOffsetFromSource.
    /// </summary>
    private void SetOffset()
    {
        UIToggle sender = UIToggle.current;
        // The key comes from the direct parent, as in SetAbs. The offset toggle must sit at the
        // same depth as the abs toggle.
        string toggleName = sender.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Key BodyHelmetArmour writes armour_offset, and the same key-to-prefix mapping as
                // SetAbs continues through every case of this switch.
                ai.fighter.enemyStats.armour_offset = sender.value;
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_offset = sender.value;
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_offset = sender.value;
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_offset = sender.value;
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_offset = sender.value;
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_offset = sender.value;
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_offset = sender.value;
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_offset = sender.value;
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_offset = sender.value;
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_offset = sender.value;
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_offset = sender.value;
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_offset = sender.value;
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_offset = sender.value;
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_offset = sender.value;
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_offset = sender.value;
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_offset = sender.value;
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_offset = sender.value;
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_offset = sender.value;
                break;
            case "ReactionAttack1Ratio":
                // The shortened reactionAttack1_ and reactionAttack2_ prefixes appear again for
                // the offset flag.
                ai.fighter.enemyStats.reactionAttack1_offset = sender.value;
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_offset = sender.value;
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio writes useAIForceRatio_offset.
                ai.fighter.enemyStats.useAIForceRatio_offset = sender.value;
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_offset = sender.value;
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_offset = sender.value;
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_offset = sender.value;
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_offset = sender.value;
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_offset = sender.value;
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_offset = sender.value;
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_offset = sender.value;
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_offset = sender.value;
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_offset = sender.value;
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_offset = sender.value;
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_offset = sender.value;
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_offset = sender.value;
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_offset = sender.value;
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_offset = sender.value;
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_offset = sender.value;
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_offset = sender.value;
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_offset = sender.value;
                break;
        }
        // Makes the AI re-derive its offsets from the source stats after the flag changes.
        ai.SetOffsetFromSource();
    }

    /// <summary>
    /// Slider handler for the random source value. The slider's 0..1 value is scaled to a whole
    /// number from 0 to 100 with RoundToInt, stored in the stat's _random field, shown on the label
    /// with two decimals, and the AI's random tweaks are rebuilt.
    /// </summary>
    public void SetRandomSource()
    {
        // UIProgressBar.current is the slider that fired. Its parent's name supplies the key, the
        // same way the toggle handlers get theirs.
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Example: a slider at 0.456 gives 45.6, which RoundToInt makes 46. OpenTunCorr
                // later shows 46 as 0.46, so reopening the editor can move the bar by up to half a
                // step.
                ai.fighter.enemyStats.armour_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio stores to useAIForceRatio_random, and the PerOneTime
                // prefixes follow for the max rows.
                ai.fighter.enemyStats.useAIForceRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_random = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
        }
        // The label shows the raw slider value, 0.46 for example, and not the stored 46.
        // NamedSlider must be on the same GameObject as the slider, or GetComponent returns null
        // and this throws.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = UIProgressBar.current.value.ToString("F2");
        // Rebuilds all random tweaks from the source stats. The three random sliders share this
        // call.
        ai.SetRandomTweaksFromSource();
    }

    /// <summary>
    /// Slider handler for the random limit. It uses the same 0..100 scaling, label format and
    /// rebuild as SetRandomSource, but writes the _randomLimit fields.
    /// </summary>
    public void SetRandomLimit()
    {
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Example: 0.3 becomes 30 and shows as 0.30. Because RoundToInt rounds halfway
                // values to the nearest even integer, a value that lands exactly halfway, such as
                // 12.5, gives 12.
                ai.fighter.enemyStats.armour_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionUseAIForceRatio":
                ai.fighter.enemyStats.useAIForceRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_randomLimit = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
        }
        // Writes the same two-decimal text as the other random sliders, so all three labels use
        // the bar's own scale.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = UIProgressBar.current.value.ToString("F2");
        // Same rebuild as the random source slider, so a change to the limit takes effect at once.
        ai.SetRandomTweaksFromSource();
    }

    /// <summary>
    /// Slider handler for the actual random value. It writes the _randomActual fields on the same
    /// 0..100 scale and triggers the same random-tweak rebuild as the other two random sliders.
    /// </summary>
    public void SetRandomActual()
    {       
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Example: a full bar gives 100 and an empty bar gives 0. Because the slider
                // clamps, those are the only possible end values.
                ai.fighter.enemyStats.armour_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "ReactionUseAIForceRatio":
                ai.fighter.enemyStats.useAIForceRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_randomActual = (int)Mathf.RoundToInt(100 * UIProgressBar.current.value);
                break;
        }
        // Updates the label before the rebuild, so the text changes even if the AI call then
        // throws.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = UIProgressBar.current.value.ToString("F2");
        ai.SetRandomTweaksFromSource();
    }

    /// <summary>
    /// Slider handler for the rule weight rules_k. Unlike the other sliders, it stores the raw 0..1
    /// value with no rounding, so values finer than a hundredth are kept, while the label shows two
    /// decimals.
    /// </summary>
    public void SetRulesK()
    {        
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Example: 0.337 is stored as 0.337, and the label reads 0.34.
                ai.fighter.enemyStats.armour_rules_k = UIProgressBar.current.value;
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_rules_k = UIProgressBar.current.value;
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_rules_k = UIProgressBar.current.value;
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_rules_k = UIProgressBar.current.value;
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_rules_k = UIProgressBar.current.value;
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_rules_k = UIProgressBar.current.value;
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_rules_k = UIProgressBar.current.value;
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_rules_k = UIProgressBar.current.value;
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_rules_k = UIProgressBar.current.value;
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_rules_k = UIProgressBar.current.value;
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_rules_k = UIProgressBar.current.value;
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_rules_k = UIProgressBar.current.value;
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_rules_k = UIProgressBar.current.value;
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_rules_k = UIProgressBar.current.value;
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_rules_k = UIProgressBar.current.value;
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_rules_k = UIProgressBar.current.value;
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_rules_k = UIProgressBar.current.value;
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_rules_k = UIProgressBar.current.value;
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_rules_k = UIProgressBar.current.value;
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_rules_k = UIProgressBar.current.value;
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio again maps to the shortened useAIForceRatio_ prefix,
                // here for rules_k.
                ai.fighter.enemyStats.useAIForceRatio_rules_k = UIProgressBar.current.value;
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_rules_k = UIProgressBar.current.value;
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_rules_k = UIProgressBar.current.value;
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_rules_k = UIProgressBar.current.value;
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_rules_k = UIProgressBar.current.value;
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_rules_k = UIProgressBar.current.value;
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_rules_k = UIProgressBar.current.value;
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_rules_k = UIProgressBar.current.value;
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_rules_k = UIProgressBar.current.value;
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_rules_k = UIProgressBar.current.value;
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_rules_k = UIProgressBar.current.value;
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_rules_k = UIProgressBar.current.value;
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_rules_k = UIProgressBar.current.value;
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_rules_k = UIProgressBar.current.value;
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_rules_k = UIProgressBar.current.value;
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_rules_k = UIProgressBar.current.value;
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_rules_k = UIProgressBar.current.value;
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_rules_k = UIProgressBar.current.value;
                break;
        }
        // Shows the same two decimals as the random sliders, even though the stored value is not
        // rounded.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = UIProgressBar.current.value.ToString("F2");
        // Rebuilds only the rule weights. The random tweaks and limits are left as they are.
        ai.SetRulesKFromSource();
    }

    /// <summary>
    /// Slider handler for the lower limit. The bar shows its size, but the stored value is
    /// negative: value * -100 rounded. The label shows the positive magnitude, and the minimum
    /// limits are rebuilt.
    /// </summary>
    public void SetMinLimit()
    {
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Example: 0.25 is stored as -25. OpenTunCorr turns -25 back into -25 / -100 =
                // 0.25. A full bar gives -100, and an empty bar gives 0.
                ai.fighter.enemyStats.armour_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio writes useAIForceRatio_minLimit, the same shortened
                // prefix.
                ai.fighter.enemyStats.useAIForceRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_minLimit = Mathf.RoundToInt(UIProgressBar.current.value * -100);
                break;
        }
        // The label shows 25 for a bar at 0.25, positive even though -25 was stored.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = Mathf.RoundToInt(100 * UIProgressBar.current.value).ToString();
        // Only the minimum limits are rebuilt, and SetMaxLimit rebuilds only the maximum limits.
        ai.SetMinLimitsFromSource();
    }

    /// <summary>
    /// Slider handler for the upper limit. It stores value * 100 rounded, from 0 to 100, shows the
    /// same number on the label, and rebuilds the maximum limits.
    /// </summary>
    public void SetMaxLimit()
    {
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Example: 0.8 is stored as 80. Together with SetMinLimit, a stat's range is at
                // most -100..100, and the two sliders move independently of each other.
                ai.fighter.enemyStats.armour_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio writes useAIForceRatio_maxLimit.
                ai.fighter.enemyStats.useAIForceRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_maxLimit = Mathf.RoundToInt(UIProgressBar.current.value * 100);
                break;
        }
        // The label text is an integer string, unlike the two-decimal labels of the random and
        // rules_k sliders.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = Mathf.RoundToInt(100 * UIProgressBar.current.value).ToString();
        ai.SetMaxLimitsFromSource();
    }

    /// <summary>
    /// Slider handler for the local offset. It maps the bar's 0..1 onto a whole number from -100 to
    /// 100 with round(value * 200) - 100, shows that number, and rebuilds the local offsets.
    /// </summary>
    public void SetLocalOffset()
    {
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Examples: 0 gives -100, 0.5 gives 0, 0.6 gives 20, and 1 gives 100. This is the
                // inverse of the (v + 100) / 200 mapping OpenTunCorr used.
                ai.fighter.enemyStats.armour_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio writes useAIForceRatio_localOffset.
                ai.fighter.enemyStats.useAIForceRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
        }
        // Recomputes the same expression for the label, so it shows the stored number, for example
        // 20 for a bar at 0.6.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = (Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100).ToString();
        // Rebuilds only the local offsets from the updated stats.
        ai.SetLocalOffsetFromSource();
    }

    /// <summary>
    /// Slider handler for the rule-7 offset. It uses the same -100..100 mapping as SetLocalOffset,
    /// but writes the _rule7_localOffset fields and calls ai.SetRule7LocalOffset.
    /// </summary>
    public void SetRule7LocalOffset()
    {
        string toggleName = UIProgressBar.current.transform.parent.name.Split('_')[1];
        switch (toggleName)
        {
            case "BodyHelmetArmour":
                // Example: a bar at 0.25 stores -50, and a bar at 0.75 stores 50.
                ai.fighter.enemyStats.armour_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ShieldArmour":
                ai.fighter.enemyStats.shieldArmour_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Attack1Power":
                ai.fighter.enemyStats.attackPower_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Speed":
                ai.fighter.enemyStats.speed_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "BlockRatio":
                ai.fighter.enemyStats.blockRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "BlockFrequency":
                ai.fighter.enemyStats.blockFrequency_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "StayOnBlockMin":
                ai.fighter.enemyStats.stayOnBlockMin_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "StayOnBlockMax":
                ai.fighter.enemyStats.stayOnBlockMax_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "AttackRatio":
                ai.fighter.enemyStats.attackRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "AttackFrequency":
                ai.fighter.enemyStats.attackFrequency_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "AttacksIgnoreRestrictRatio":
                ai.fighter.enemyStats.attacksIgnoreRestrictRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Attacks1Ratio":
                ai.fighter.enemyStats.attacks1Ratio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "Attacks2Ratio":
                ai.fighter.enemyStats.attacks2Ratio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "UnbreakableAttackRatio":
                ai.fighter.enemyStats.unbreakableAttacksRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionRatio":
                ai.fighter.enemyStats.reactionRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionIgnoreRestrictRatio":
                ai.fighter.enemyStats.reactionIgnoreRestrictRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionBlockRatio":
                ai.fighter.enemyStats.reactionBlockRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionAttackRatio":
                ai.fighter.enemyStats.reactionAttackRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionAttack1Ratio":
                ai.fighter.enemyStats.reactionAttack1_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionAttack2Ratio":
                ai.fighter.enemyStats.reactionAttack2_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "ReactionUseAIForceRatio":
                // ReactionUseAIForceRatio writes useAIForceRatio_rule7_localOffset, the last of
                // the shortened names.
                ai.fighter.enemyStats.useAIForceRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "RestrictRatio":
                ai.fighter.enemyStats.restrictRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxSameAttacks":
                ai.fighter.enemyStats.maxSameAttacksPerOneTime_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxAttacks1":
                ai.fighter.enemyStats.maxAttacks1PerOneTime_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxAttacks2":
                ai.fighter.enemyStats.maxAttacks2PerOneTime_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxBlockAttacks":
                ai.fighter.enemyStats.maxBlockAttacksPerOneTime_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxReactionAttacks":
                ai.fighter.enemyStats.maxReactionAttacksPerOneTime_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MissedHitsRatio":
                ai.fighter.enemyStats.missedHitsRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxMissedHits":
                ai.fighter.enemyStats.maxMissedHits_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBlockRatio":
                ai.fighter.enemyStats.mhBlockRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHAttackRatio":
                ai.fighter.enemyStats.mhAttackRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHReactionRatio":
                ai.fighter.enemyStats.mhReactionRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHUseAIForce":
                ai.fighter.enemyStats.mhUseAIForce_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxMissedHitsB":
                ai.fighter.enemyStats.maxMissedHitsB_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBAttackRatio":
                ai.fighter.enemyStats.mhbAttackRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBReactionRatio":
                ai.fighter.enemyStats.mhbReactionRatio_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MHBUseAIForce":
                ai.fighter.enemyStats.mhbUseAIForce_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
            case "MaxMissedHitsA":
                ai.fighter.enemyStats.maxMissedHitsA_rule7_localOffset = Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100;
                break;
        }
        // The label shows the signed integer offset, the same as the local offset slider.
        UIProgressBar.current.GetComponent<NamedSlider>().value_lbl.text = (Mathf.RoundToInt(UIProgressBar.current.value * 200) - 100).ToString();
        // This rebuild method has no FromSource suffix, unlike the other handlers' AI calls. It is
        // still the call that applies the updated rule-7 offsets.
        ai.SetRule7LocalOffset();
    }
}
