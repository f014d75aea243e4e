using System;

namespace EvnoMex
{
  /// <summary>
  /// A MIKE 11 bridge ([bridge_data]): location, type, road crest and length, deck underside and
  /// the opening profile rows.
  /// </summary>
  public class MIKE11_Bridge : MIKE11_Structure
  {
    public int bridgeType;
    /// <summary>[Overflow] LevelTop: road crest.</summary>
    public double levelTop;
    /// <summary>[Overflow] Length: the road's length along the flow.</summary>
    public double overflowLength;
    /// <summary>[Submergence] LevelBottom: deck underside.</summary>
    public double levelBottom;
    /// <summary>[GeoFHWA] [XZResMark] rows (upstream opening): x, z, resistance.</summary>
    public double[] xUp = new double[0];
    public double[] zUp = new double[0];
    public double[] rUp = new double[0];
    /// <summary>[GeoFHWA] [XZResMarkDown] rows (downstream opening).</summary>
    public double[] xDn = new double[0];
    public double[] zDn = new double[0];
    public double[] rDn = new double[0];
  }
}
