/*
 * Two numeric helpers: a comparison within a tolerance, and a builder of .NET custom numeric
 * format strings with fixed and optional decimals.
 */
using System;

namespace EvnoMex
{
  public static class Math0D
  {
    public static bool IsEqualTol(double a, double b, double tol)
    {
      // The bound is inclusive, so (2, 2.5, 0.5) gives true.
      return Math.Abs(a - b) <= tol;
    }

    /// <summary>
    /// "0.000" for (3, 0); nOptional adds optional decimals ('#').
    /// </summary>
    public static string GetToStringDecimalFormat(int nDecimals, int nOptional)
    {
      string s = "0";
      if (nDecimals + nOptional > 0)
        s += "." + new string('0', nDecimals) + new string('#', nOptional);
      return s;
    }
  }
}
