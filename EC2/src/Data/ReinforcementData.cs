/*
 * Editable reinforcement records: each ReinforcementData holds a number, type, steel grade,
 * diameter cell and count. Every setter stores the value and then passes the property name to
 * OnPropertyChanged. ReinforcementDataList collects these records, and ReinforcementDataSelector
 * is a selector over the same record type.
 */
using System;
using BraveRex.Data;

namespace EC2.Data
{
  #region ReinforcementDataSelector

  public class ReinforcementDataSelector : Selector<ReinforcementData> { }

  #endregion

  #region ReinforcementDataList

  public class ReinforcementDataList : MultiSelectableCollection<ReinforcementData>
  {
    public ReinforcementDataList() :
      base() { }
  }
  #endregion

  public class ReinforcementData
    : BaseData
  {
    #region Members

    private int iNo;
    private string iType;
    private string iSteelGrade;
    private DataCell iDiameter;
    private int iNumber;

    #endregion //Members

    public int No
    {
      get { return iNo; }
      set { iNo = value;
            OnPropertyChanged("No"); }
    }

    public string Type
    {
      get { return iType; }
      set { iType = value;
            OnPropertyChanged("Type"); }
    }

    public string SteelGrade
    {
      get { return iSteelGrade; }
      set { iSteelGrade = value;
            OnPropertyChanged("SteelGrade"); }
    }

    public DataCell Diameter
    {
      get { return iDiameter; }
      set { iDiameter = value;
            OnPropertyChanged("Diameter"); }
    }

    /// <summary>
    /// Number is stored as given with no range check, so zero or negative counts pass through
    /// unchanged.
    /// </summary>
    public int Number
    {
      get { return iNumber; }
      set { iNumber = value;
            OnPropertyChanged("Number"); }
    }


    #region Constructors

    /// <summary>
    /// Starts the text fields as empty strings and the diameter as a DataCell built from 0, so a
    /// fresh record returns no null from them. No and Number keep their default of 0.
    /// </summary>
    public ReinforcementData()
    {
      SteelGrade = string.Empty; 
      Diameter = new DataCell(0);
      Type = string.Empty;
    }
    #endregion // Constructors
  }
}
