// Stand-in for the MeleeWeaponTrail script (a weapon-trail add-on, not on these machines): only what the game calls. Nothing is drawn; the trail object is made on Start.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
    /// <summary>The object carrying the trail mesh, made on Start on the weapon's layer.</summary>
    [System.NonSerialized]
    public GameObject _trailObject;

    /// <summary>Whether the weapon leaves a trail now.</summary>
    public bool Emit { get; set; } = true;

    void Start()
    {
        _trailObject = new GameObject("Trail");
        _trailObject.layer = gameObject.layer;
    }

    void OnDestroy()
    {
        if (_trailObject != null)
        {
            Destroy(_trailObject);
        }
    }
}
