using System.Windows;

namespace EC2.Calculation
{
  public class SectionParameters
  {
    public double Iy { get; set; }// момент инерции
    public double Iz { get; set; }// момент инерции
    public double A { get; set; }// площадь поперечного сечения

    /// <summary>
    /// All three values stay zero until a caller sets them.
    /// </summary>
    public SectionParameters()
    {
    }
  }
}
