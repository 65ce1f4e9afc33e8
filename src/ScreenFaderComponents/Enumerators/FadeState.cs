/*
 * Fader states: fading in or out, stopped, or finished either fade.
 */
namespace ScreenFaderComponents.Enumerators
{
    public enum FadeState
    {
        In,
        Out,
        Stop,
        InEnd,
        OutEnd
    }
}
