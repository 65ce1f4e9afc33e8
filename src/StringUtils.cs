using System;

public static class StringUtils
{
    /// <summary>
    /// Formats a time left as "mm:ss", or "h:mm:ss" from one hour up; part seconds are dropped, so
    /// 119.5 s shows as "01:59" and 3725 s as "1:02:05".
    /// </summary>
    public static string GetTimeIntervalRepresentation(TimeSpan interval)
    {
        int totalHours = (int)interval.TotalHours;

        if (totalHours > 0)
        {
            return string.Format("{0}:{1:00}:{2:00}", totalHours, interval.Minutes, interval.Seconds);
        }

        return string.Format("{0:00}:{1:00}", interval.Minutes, interval.Seconds);
    }

    /// <summary>
    /// The same as the TimeSpan overload, for a number of seconds.
    /// </summary>
    public static string GetTimeIntervalRepresentation(float seconds)
    {
        return GetTimeIntervalRepresentation(TimeSpan.FromSeconds(seconds));
    }

    /// <summary>
    /// Shortens large prices for the counters: below 10 000 the number stays as it is, from
    /// 10 000 it is shown in thousands ("12.5K"), from 1 000 000 in millions ("1.2M").
    /// </summary>
    public static string GetConvertedPriceString(int price)
    {
        int absolute = Math.Abs(price);

        if (absolute >= 1000000)
        {
            return FormatShortened(price / 1000000f) + "M";
        }

        if (absolute >= 10000)
        {
            return FormatShortened(price / 1000f) + "K";
        }

        return price.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    private static string FormatShortened(float value)
    {
        // One decimal at most, cut rather than rounded, so a counter never shows more than it holds.
        float truncated = (float)(Math.Truncate(value * 10f) / 10.0);
        return truncated.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture);
    }
}
