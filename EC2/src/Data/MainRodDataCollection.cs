/*
 * Collects main rod entries, merging a new entry into an equal existing one by incrementing its
 * Number rather than adding a duplicate.
 */
using EC2.Data.Core;
using System;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using BraveRex;
using BraveRex.Data;

namespace EC2.Data
{
  public class MainRodDataCollection : MultiSelectableCollection<MainRodData>
  {
    public MainRodDataCollection() : base() { }

    public void Add(MainRodType type, double startXPos, double endXPos, double left_lbd, double right_lbd, double step, string steelGrade, double diameter)
    {
      // Both lbd values are rounded to two decimals before comparison, e.g. 1.234 and 1.2349 both
      // become 1.23; new entries start with Number 1.
      MainRodData mainrod = new MainRodData(type, steelGrade, diameter, startXPos, endXPos, System.Math.Round(left_lbd, 2), System.Math.Round(right_lbd, 2), 1);

      // Identical data exists?
      for (int i = 0; i < this.Items.Count; i++)
      {
        if (mainrod.Equals(this.Items[i]))
        {
          Items[i].Number++;
          return;
        }
      }

      Items.Add(mainrod);
    }
  }
}
