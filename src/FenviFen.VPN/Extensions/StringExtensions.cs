/*
 * Formats a byte count with a prefix letter. Counts below unit print whole with the suffix, so 500
 * with suffix "Bps" gives "500 Bps". Otherwise the
 * integer part of log base unit picks both the divisor and the letter; for example, 1500 with
 * suffix "Bps" gives exp 1 and "1.5 KBps".
 */
using System;

namespace FenviFen.VPN.Extensions;
public static class StringExtensions
{
    public static string ConvertByteSpeed(this Int64 bytes, string suffix, int unit = 1000)
    {
        if (bytes < unit)
        {
            return $"{bytes} {suffix}";
        }

        int exp = (int)(Math.Log(bytes) / Math.Log(unit));

        return $"{bytes / Math.Pow(unit, exp):F1} " +
               $"{"KMGTP"[exp - 1]}" +
               $"{suffix}";
    }
}
