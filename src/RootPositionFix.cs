/*
 * Keeps a character's transform in step with its "Root" child while Animation clips move that
 * child. In each LateUpdate, if no root-moving clip is playing, the character is moved to the
 * root's world position and the root is zeroed locally. Otherwise, a fast change in the root's
 * local z shifts the character by the reverse of the root's world displacement. The last root
 * positions are stored at the end of every frame for the next comparison.
 */
using UnityEngine;
using System.Collections.Generic;

public class RootPositionFix: MonoBehaviour 
{
    private Transform m_character = null;
    private Transform m_root = null;
    private Animation m_animationComponent = null;
    /// <summary>
    /// This is a speed in units per second. It is scaled by deltaTime, so at 50 fps the limit is 3
    /// × 0.02 = 0.06 units per frame.
    /// </summary>
    [SerializeField] private float m_maxRootMotionDelta = 3f;

    private Vector3 m_lastRootPosition = Vector3.zero;
    private Vector3 m_lastRootLocalPosition = Vector3.zero;

    private Dictionary<AnimationState, string> m_animationStateNamesCache = new Dictionary<AnimationState, string>();

    public Transform Character { get { return m_character; } }
    public Transform Root { get { return m_root; } }

    void Awake()
    {
        m_character = transform;
        m_root = FindRoot( m_character );
        m_animationComponent = m_character.GetComponent<Animation>();
        // Animation continues while the character is offscreen, so the root offsets keep being
        // tracked.
        m_animationComponent.cullingType = AnimationCullingType.AlwaysAnimate;
        m_lastRootPosition = m_root.position;
        m_animationStateNamesCache.Clear();
    }

    void LateUpdate()
    {
        if ( IsAnyRootChangingAnimationActive() == false )
        {
            ResetRoot();
        }
        else
        {
            if ( Mathf.Abs( ( m_root.localPosition - m_lastRootLocalPosition ).z ) > m_maxRootMotionDelta * Time.deltaTime ) 
            {
                AdjustToRoot();
            }                                    
        }

        m_lastRootPosition = m_root.position;
        m_lastRootLocalPosition = m_root.localPosition;
    }

    private void ResetRoot()
    {
        m_character.position = m_root.position;
        m_root.localPosition = Vector3.zero;
        m_lastRootLocalPosition = m_root.localPosition;
    }

    private void AdjustToRoot()
    {
        Vector3 rootMovement = m_lastRootPosition - m_root.position;
        // Moving the parent carries the root child with it, which returns the root to its previous
        // world position.
        m_character.Translate( rootMovement, Space.World );
    }

    private Transform FindRoot( Transform parent )
    {
        // Only direct children are searched and the first match wins. With no match, the character
        // itself is used as the root.
        Transform bestChild = parent;

        foreach ( Transform child in parent )
        {
            if ( child.gameObject.name == "Root" )
            {                
                bestChild = child;
                break;
            }
        }

        return bestChild;
    }

    public bool IsAnyRootChangingAnimationActive()
    {
        foreach ( AnimationState state in m_animationComponent )
        {
            string name;

            // Each state's name is read once and then served from the cache.
            if ( !m_animationStateNamesCache.TryGetValue( state, out name ) )
            {
                name = state.name;
                m_animationStateNamesCache[ state ] = name;
            }

            if ( m_animationComponent.IsPlaying( name ) && AnimationChangesRootPosition( name ) )
            {
                return true;
            }
        }

        return false;
    }

    private bool AnimationChangesRootPosition( string animationName )
    {
        // The check is case-sensitive, so a clip named "Idle" counts as root-moving.
        return !animationName.Contains( "idle" );
    }
}
