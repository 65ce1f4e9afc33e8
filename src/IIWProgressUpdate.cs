/*
 * Progress reported as message and float, plus a completion flag.
 */
using System;

public interface IIWProgressUpdate
{
    Action<String, float> OnProgressUpdate { get; set; } 
    Boolean IsComplete { get; set; }
}
