/*
 * Holds drawing settings for main rods: a rod collection, a selector attached to it, a step value
 * and a stored hash. The constructor and both property setters keep the current selector
 * registered in the current collection's Selectors list. When either the collection or the
 * selector is replaced, the old pairing is detached first.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;
using BraveRex.Data;
using BraveRex.Kombinator;
using BraveRex.Common;

namespace EC2.Data
{
  public class ReinforcementDrawData : BaseData
  {
    #region Members

    private MainRodDataCollection iMainRodDataCollection;
    private MainRodDataSelector iMainRodDataSelector;
    private double iStep;
    private string iCalculatedHash;
    

    #endregion

    public ReinforcementDrawData()
    {
      iMainRodDataCollection = new MainRodDataCollection();
      iMainRodDataSelector = new MainRodDataSelector();

      // The default of 0.5 lies inside the 0.01 to 1 range that the Step setter accepts.
      iStep = 0.5;
      iCalculatedHash = string.Empty;

      // Attaches the selector from the start; the setters below remove it from here before
      // swapping either side.
      iMainRodDataCollection.Selectors.Add(iMainRodDataSelector);
    }

    public MainRodDataCollection MainRodDataCollection
    {
      get { return iMainRodDataCollection; }
      set
      {
        // Detaches the selector from the outgoing collection. A null value leaves the selector
        // unattached until a collection is set again.
        if (iMainRodDataCollection != null)
          iMainRodDataCollection.Selectors.Remove(iMainRodDataSelector);

        iMainRodDataCollection = value;

        if (iMainRodDataCollection != null)
          iMainRodDataCollection.Selectors.Add(iMainRodDataSelector);

        OnPropertyChanged("MainRodDataCollection");
      }
    }

    public MainRodDataSelector MainRodDataSelector
    {
      get { return iMainRodDataSelector; }
      set
      {
        // A null selector is ignored, so the property never becomes null and no change is raised.
        if (value == null)
          return;

        if (iMainRodDataCollection != null)
          iMainRodDataCollection.Selectors.Remove(iMainRodDataSelector);

        iMainRodDataSelector = value;

        if (MainRodDataCollection != null)
          MainRodDataCollection.Selectors.Add(iMainRodDataSelector);

        OnPropertyChanged("MainRodDataSelector");
      }
    }

    public double Step
    {
      get { return iStep; }
      set
      {
        // Values outside 0.01 to 1 are dropped: setting 2 keeps the old step, yet
        // OnPropertyChanged still fires.
        if (value >= 0.01 && value <= 1)
          iStep = value;

        OnPropertyChanged("Step");
      }
    }
    /// <summary>
    /// Serialised under the IgnoreElementOnHashCalculation XML namespace; unlike the other
    /// properties, its setter raises no change notification.
    /// </summary>
    [XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
    public string CalculatedHash
    {
      get { return iCalculatedHash; }
      set { iCalculatedHash = value; }
    }
  }
}
