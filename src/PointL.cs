/*
 * Mutable 2D point whose double coordinates are set by the constructor.
 */
using System;

namespace EvnoMex
{
  public class PointL
  {
    public double X;
    public double Y;

    public PointL(double x, double y)
    {
      X = x;
      Y = y;
    }
  }
}
