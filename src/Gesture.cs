using UnityEngine;

/// <summary>
/// A gesture is a direction array and an output
/// For example:
/// a gesture could be  
///     Double Back And Forth Motion   16464
///     where the output is a game action and the gesture is an attack button gesture
/// The numbers specified in the ByteArray indicate the direction
///     if u look in to the "Resources" folder u will find a file named "Gestures"
///     this is where they are saved
/// 
/// </summary>
[System.Serializable]
public class Gesture  
{   
    public string Output;
    /// <summary>
    /// Direction codes from GestureSystem.RecordMouseMovement; saving writes them as concatenated
    /// digits, so each must be a single digit.
    /// </summary>
    public int[] ByteArray;
}
