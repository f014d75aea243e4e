using System;

namespace EvnoMex
{
  public static class PointL1D
  {
    public static PointL[] GetPointLArray(double[] x, double[] y)
    {
      PointL[] points = new PointL[x.Length];
      for (int i = 0; i < x.Length; i++)
        points[i] = new PointL(x[i], y[i]);
      return points;
    }

    /// <summary>
    /// Of the first nP points, the two closest to each other (i, j) and their midpoint, returned:
    /// the junction lies where two reach ends meet. One point is its own midpoint.
    /// </summary>
    public static PointL CentroidClosestPoints(PointL[] points, int nP, out int i, out int j)
    {
      i = 0;
      j = 0;
      double dMin = double.MaxValue;
      for (int k = 0; k < nP; k++)
      {
        for (int l = k + 1; l < nP; l++)
        {
          double d = Math.Pow(points[k].X - points[l].X, 2) + Math.Pow(points[k].Y - points[l].Y, 2);
          if (d < dMin)
          {
            dMin = d;
            i = k;
            j = l;
          }
        }
      }
      return new PointL((points[i].X + points[j].X) / 2, (points[i].Y + points[j].Y) / 2);
    }
  }
}
