/*
 * Option sets for image settings: quality presets, 8-bit color encodings, texture sizes, screen
 * corners and an LDR or HDR label.
 */
namespace mset
{
    #region Public Enums

    public enum Quality
    {
        ultra,
        high,
        medium,
        low,
        custom
    }

    public enum ColorMode
    {
        RGB8,
        RGBM8,
        RGBE8,
    }

    /// <summary>
    /// _16 starts at 4 and later members count up, so each value is the power of two of its size:
    /// _1024 is 10, and 2 to the 10th is 1024.
    /// </summary>
    public enum TexSize
    {
        _16 = 4,
        _32 = 5,
        _64,
        _128,
        _256,
        _512,
        _1024
    }

    public enum Corner
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }

    #endregion

    #region Labels

    public enum ColorModeLabel
    {
        LDR,
        HDR,
    }

    #endregion    
}
