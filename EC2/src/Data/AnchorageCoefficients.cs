/*
 * Holds seven numeric coefficients, each wrapped in its own DataCell that pairs a Value with an
 * IsAuto flag. Field initialisers give every property a cell even after the parameterless
 * constructor, and each setter swaps the whole cell before calling the inherited OnPropertyChanged
 * with that property's name.
 */
using BraveRex.Data;

namespace EC2.Data
{
  public class AnchorageCoefficients : BaseData
  {
    /// <summary>
    /// Each cell is created here, so both constructors fill in existing cells instead of allocating
    /// new ones.
    /// </summary>
    private DataCell _nu1 = new DataCell();
    private DataCell _nu2 = new DataCell();
    private DataCell _alpha1 = new DataCell();
    private DataCell _alpha2 = new DataCell();
    private DataCell _alpha3 = new DataCell();
    private DataCell _alpha4 = new DataCell();
    private DataCell _alpha5 = new DataCell();

    public AnchorageCoefficients()
    {
    }

    /// <summary>
    /// All seven flags default to false, so a call passing only the seven numbers leaves every cell
    /// with IsAuto false.
    /// </summary>
    public AnchorageCoefficients(double nu1, double nu2, double alpha1, double alpha2, double alpha3,
      double alpha4, double alpha5, bool isNu1Auto = false, bool isNu2Auto = false, bool isAlpha1Auto = false, bool isAlpha2Auto = false,
      bool isAlpha3Auto = false, bool isAlpha4Auto = false, bool isAlpha5Auto = false)
    {
      _nu1.Value = nu1;
      _nu2.Value = nu2;
      _alpha1.Value = alpha1;
      _alpha2.Value = alpha2;
      _alpha3.Value = alpha3;
      _alpha4.Value = alpha4;
      _alpha5.Value = alpha5;
      _nu1.IsAuto = isNu1Auto;
      _nu2.IsAuto = isNu2Auto;
      _alpha1.IsAuto = isAlpha1Auto;
      _alpha2.IsAuto = isAlpha2Auto;
      _alpha3.IsAuto = isAlpha3Auto;
      _alpha4.IsAuto = isAlpha4Auto;
      _alpha5.IsAuto = isAlpha5Auto;
    }

    /// <summary>
    /// Setting Nu1.Value through this getter edits the cell in place and skips the setter, so
    /// OnPropertyChanged is called only when a whole cell is assigned; every property below behaves
    /// the same way.
    /// </summary>
    public DataCell Nu1
    {
      get => _nu1;
      set
      {
        _nu1 = value;
        OnPropertyChanged(nameof(Nu1));
      }
    }

    public DataCell Nu2
    {
      get => _nu2;
      set
      {
        _nu2 = value;
        OnPropertyChanged(nameof(Nu2));
      }
    }

    public DataCell Alpha1
    {
      get => _alpha1;
      set
      {
        _alpha1 = value;
        OnPropertyChanged(nameof(Alpha1));
      }
    }

    public DataCell Alpha2
    {
      get => _alpha2;
      set
      {
        _alpha2 = value;
        OnPropertyChanged(nameof(Alpha2));
      }
    }
    
    public DataCell Alpha3
    {
      get => _alpha3;
      set
      {
        _alpha3 = value;
        OnPropertyChanged(nameof(Alpha3));
      }
    }
    
    public DataCell Alpha4
    {
      get => _alpha4;
      set
      {
        _alpha4 = value;
        OnPropertyChanged(nameof(Alpha4));
      }
    }
    
    public DataCell Alpha5
    {
      get => _alpha5;
      set
      {
        _alpha5 = value;
        OnPropertyChanged(nameof(Alpha5));
      }
    }
  }
}
