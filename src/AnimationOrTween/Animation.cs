using UnityEngine;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace AnimationOrTween
{
    /// <summary>
    /// Reverse and Forward are -1 and 1 with Toggle at 0. DisableCondition below uses the same
    /// signs.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    // What to do when the object is disabled and an OnClick trigger needs to be sent?
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
