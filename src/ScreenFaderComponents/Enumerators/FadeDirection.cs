/*
 * Which way a screen fade runs: In or Out.
 */
namespace ScreenFaderComponents.Enumerators
{
    public enum FadeDirection
    {
        In,
        Out
    }
}
