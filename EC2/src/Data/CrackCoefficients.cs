/*
 * Holds four numeric coefficients, each in its own DataCell with a Value and an IsAuto flag, and
 * calls the inherited OnPropertyChanged with the property name whenever a setter replaces a whole
 * cell.
 */
using BraveRex.Data;

namespace EC2.Data
{
  public class CrackCoefficients : BaseData
  {
    private DataCell _k1 = new DataCell();
    private DataCell _k2 = new DataCell();
    private DataCell _k3 = new DataCell();
    private DataCell _k4 = new DataCell();

    public CrackCoefficients()
    {
    }

    /// <summary>
    /// All four flags default to false, so new CrackCoefficients(a, b, c, d) yields cells holding
    /// those values with IsAuto false.
    /// </summary>
    public CrackCoefficients(double k1, double k2, double k3, double k4,
      bool isK1Auto = false, bool isK2Auto = false, bool isK3Auto = false, bool isK4Auto = false)
    {
      _k1.Value = k1;
      _k2.Value = k2;
      _k3.Value = k3;
      _k4.Value = k4;
      _k1.IsAuto = isK1Auto;
      _k2.IsAuto = isK2Auto;
      _k3.IsAuto = isK3Auto;
      _k4.IsAuto = isK4Auto;
    }

    public DataCell K1
    {
      get => _k1;
      set
      {
        // The assigned cell is stored as given, and OnPropertyChanged is called even when it is
        // the cell already held.
        _k1 = value;
        OnPropertyChanged(nameof(K1));
      }
    }

    public DataCell K2
    {
      get => _k2;
      set
      {
        _k2 = value;
        OnPropertyChanged(nameof(K2));
      }
    }

    public DataCell K3
    {
      get => _k3;
      set
      {
        _k3 = value;
        OnPropertyChanged(nameof(K3));
      }
    }

    public DataCell K4
    {
      get => _k4;
      set
      {
        _k4 = value;
        OnPropertyChanged(nameof(K4));
      }
    }
  }
}
