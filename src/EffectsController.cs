using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fight's visual effects: sword trails, hit effects, the screen effect prefab, the animated
/// life and energy bars and the flash of a recognized gesture. The effect settings in config are
/// shared by every scene.
/// </summary>
public class EffectsController : MonoBehaviour
{
    /// <summary>
    /// Switches for the effects: isEffectsEnabled for all of them, is3DEffectsEnabled for the ones
    /// in the 3D scene (camera shake).
    /// </summary>
    public class EffectsConfig
    {
        public bool isEffectsEnabled = true;
        public bool is3DEffectsEnabled = true;
    }

    public static EffectsController runtime;
    public static EffectsConfig config = new EffectsConfig();

    /// <summary>Copied for every screen blood, damage or colour flash; holds a ScreenEffectsController.</summary>
    public GameObject ScreenEffectsPrefab;
    /// <summary>Hit effect prefabs, found by their object name (an item's hitEffect).</summary>
    public List<GameObject> hitEffects = new List<GameObject>();
    /// <summary>Shown where a gesture was recognized.</summary>
    public GameObject gestureEffectPrefab;
    public FightersEffectsContainer[] fightersEfects;
    public GameplayEffectsContainer gameplayEffects;

    [SerializeField]
    private float m_gestureEffectTime = 1f;
    /// <summary>How much of a bar (0..1) the life bar effect moves in a second.</summary>
    [SerializeField]
    private float m_lifebarEffectSpeed = 1f;

    private Dictionary<LifeBarHelper, float> m_lifebarTargets = new Dictionary<LifeBarHelper, float>();

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Puts a trail on the sword of the fighter on fighterObject; it is kept in the fighter's
    /// FighterEffectsContainer (a fighter without one gets no trail) and emits only while
    /// EnableSwordTrail turns it on.
    /// </summary>
    public void CreateSwordTrail(GameObject fighterObject, SkinnedMeshRenderer sword)
    {
        FighterEffectsContainer container = fighterObject.GetComponent<FighterEffectsContainer>();
        if (container == null)
        {
            return;
        }
        MeleeWeaponTrail trail = sword.gameObject.AddComponent<MeleeWeaponTrail>();
        trail.Emit = false;
        container.swordTrailEffect = trail;
    }

    public void EnableSwordTrail(GameObject fighterObject, bool enable)
    {
        FighterEffectsContainer container = fighterObject.GetComponent<FighterEffectsContainer>();
        if (container == null || container.swordTrailEffect == null)
        {
            return;
        }
        container.swordTrailEffect.Emit = enable && config.isEffectsEnabled && config.is3DEffectsEnabled;
    }

    /// <summary>
    /// The hit effect prefab with this name, or null when there is none.
    /// </summary>
    public GameObject HitEffectByName(string effectName)
    {
        if (string.IsNullOrEmpty(effectName))
        {
            return null;
        }
        return hitEffects.Find(a => a != null && a.name == effectName);
    }

    /// <summary>
    /// Moves the profile's or the enemy's life or energy bar smoothly to value. Returns false when
    /// effects are off or the bar has no LifeBarHelper; the caller then sets the bar itself.
    /// </summary>
    public bool StartLifebarEffect(float value, bool isProfile, bool isHealth)
    {
        if (!config.isEffectsEnabled)
        {
            return false;
        }
        GamePlayOutputUI output = GameplayController.runtime.gpInterface.gpoi;
        LifeBarHelper helper;
        if (isHealth)
        {
            helper = isProfile ? output.profileHealthHelper : output.enemyHealthHelper;
        }
        else
        {
            helper = isProfile ? output.profileEnergyHelper : output.enemyEnergyHelper;
        }
        if (helper == null || helper.bar == null)
        {
            return false;
        }
        m_lifebarTargets[helper] = Mathf.Clamp01(value);
        return true;
    }

    /// <summary>
    /// Flashes the gesture effect at the middle of the drawn points of the ability's gesture.
    /// </summary>
    public void RecognizedGesture(Ability ability, List<Vector3> points)
    {
        if (!config.isEffectsEnabled || gestureEffectPrefab == null || points == null || points.Count == 0)
        {
            return;
        }
        Vector3 center = Vector3.zero;
        for (int i = 0; i < points.Count; i++)
        {
            center += points[i];
        }
        center /= points.Count;
        GameObject effect = Instantiate(gestureEffectPrefab);
        effect.name = ability.abilityName;
        effect.transform.parent = transform;
        effect.transform.position = center;
        Destroy(effect, m_gestureEffectTime);
    }

    void Update()
    {
        if (m_lifebarTargets.Count == 0)
        {
            return;
        }
        List<LifeBarHelper> finished = new List<LifeBarHelper>();
        foreach (KeyValuePair<LifeBarHelper, float> target in m_lifebarTargets)
        {
            if (target.Key == null)
            {
                finished.Add(target.Key);
                continue;
            }
            target.Key.Value = Mathf.MoveTowards(target.Key.Value, target.Value, m_lifebarEffectSpeed * Time.deltaTime);
            if (target.Key.Value == target.Value)
            {
                finished.Add(target.Key);
            }
        }
        for (int i = 0; i < finished.Count; i++)
        {
            m_lifebarTargets.Remove(finished[i]);
        }
    }
}
