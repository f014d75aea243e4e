/*
 * Stateless array helpers built on LINQ and Array; each returns a new array or value and leaves
 * its input unchanged.
 */
using System;
using System.Linq;

namespace EvnoMex
{
  public static class Math1D
  {
    public static int FindFirstIndex(string[] a, string s)
    {
      return Array.IndexOf(a, s);
    }
    public static double[] RoundD(double[] a, int nDecimals)
    {
      // Math.Round rounds half to even by default, so 2.5 at 0 decimals gives 2.
      return a.Select(v => Math.Round(v, nDecimals)).ToArray();
    }
    public static float[] RoundD(float[] a, int nDecimals)
    {
      return a.Select(v => (float)Math.Round(v, nDecimals)).ToArray();
    }
    public static double[] MultFactor(double[] a, float f)
    {
      return a.Select(v => v * f).ToArray();
    }
    /// <summary>
    /// Array of length n keeping the values it has; works on null.
    /// </summary>
    public static float[] ReDim(float[] a, int n)
    {
      // A smaller n truncates; a larger n leaves zeros after the copied values.
      float[] b = new float[n];
      if (a != null)
        Array.Copy(a, b, Math.Min(n, a.Length));
      return b;
    }
    public static string[] Copy(string[] a)
    {
      return (a == null) ? null : (string[])a.Clone();
    }
    public static float[] AddOffset(float[] a, float offset)
    {
      return a.Select(v => v + offset).ToArray();
    }
    /// <summary>
    /// Max - min.
    /// </summary>
    public static float GetRange(float[] a)
    {
      // Max and Min throw on an empty array.
      return a.Max() - a.Min();
    }
    public static float GetMedian(float[] a)
    {
      float[] b = a.OrderBy(v => v).ToArray();
      int n = b.Length;
      // An even count averages the two middle values: {3,1,2,4} sorts to 1,2,3,4 and gives 2.5.
      return (n % 2 == 1) ? b[n / 2] : (b[n / 2 - 1] + b[n / 2]) / 2;
    }
  }
}
