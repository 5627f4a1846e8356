using System;
using System.Collections.Generic;


using EC2.NationalAnnex;

namespace EC2.Data.MultispanBeam
{
  #region Data Types
  /// <summary>
  /// Marked serializable, so renaming or retyping fields changes the serialized form.
  /// </summary>
  [Serializable]
  public class BeamParametersData
  {
    //#1.2.7.7b Unfavourable (1,35 za stalno trajanje) i isto za promjenjivo optereæivanje (po Trajnoj Regulativi 2.0. implementiranom u Eurokodovima) FIKSNO
    //5.1(4)b

    private double selfWeightGamma;
    private double minimumReinforcement;
    private double ctgTheta;
    private double spacingIncrement;
    private double zoneWidth;
    private double step;

    /// <summary>
    /// Defines if self weight will be included into calculation.
    /// </summary>
    public bool ConsiderSelfWeight
    {
      get;
      set;
    }

    /// <summary>
    /// Partial factor for self weight. Always unfavourable
    /// </summary>
    public double SelfWeightGamma
    {
      get { return selfWeightGamma; }
      set
      {
        // Zero or negative input is ignored and the previous factor stays. Because the field
        // starts at 0.0, the constructor must set 1.35 for the factor to be positive.
        if (value > 0.0)
        {
          this.selfWeightGamma = value;
        }
      }
    }

    /// <summary>
    /// Defines long term participation of permanent loads on total loads.
    /// Always unfavourable.
    /// FIKSNO
    /// </summary>
    public double LongTermParticipation
    {
      get;
      set;
    }

    /// <summary>
    /// Defines if moments curve should be shifted by one height of compressed zone (1,5 * d - alfa * d) or by one height
    /// of real stress block (gamma * qd)
    /// </summary>
    public bool ShiftMomentCurve
    {
      get;
      set;
    }


    /// <summary>
    /// If set to true, design will be done on max values in edge cross section (left support is taken as edge
    /// support four one type batter) but also will be done for the maxes in every span between two supports
    /// </summary>
    public bool DesignOnEdgeMoments
    {
      get;
      set;
    }

    /// <summary>
    /// If set to true default minimum reinforcement will be overridden
    /// </summary>
    public bool OverrideMinimumReinforcement
    {
      get;
      set;
    }

    /// <summary>
    /// Minimum reinforcement which has to be in compressed concrete zone
    /// </summary>
    public double MinimumReinforcement
    {
      get { return minimumReinforcement; }
      set
      {
        // Negative input is stored as 0.0 rather than rejected, so this value is never negative.
        if (value < 0.0)
        {
          value = 0.0;
        }

        this.minimumReinforcement = value;
      }
    }

    /// <summary>
    /// Number of stirrup arms
    /// </summary>
    public uint NumberOfStirrupArms
    {
      get;
      set;
    }

    /// <summary>
    /// Possible values are 0, 1, 2, 3
    /// 0 - constant = CtgTheta
    /// 1 - linear
    /// 2 - parabola
    /// 3 - cubic parabola
    /// </summary>
    public int StirrupsInclinationIndex
    {
      get;
      set;
    }

    /// <summary>
    /// Angle of compressed struts: 45 < AngleTheta < 21,8 (for 1.0 < ctgTheta < 2.5)
    /// </summary>
    public double CtgTheta
    {
      get { return ctgTheta; }
      set
      {
        // The upper limit comes from the active national annex on every set, so the same input can
        // be stored differently under another annex. Values below 1.0 are raised to 1.0 and values
        // above the limit are lowered to it. For example, 3.0 is stored as 2.5 when the limit is
        // 2.5.
        double limit = NationalAnnexContext.GetAnnex().CtgThetaUpperLimit(); // calculation as in 422.7(1) and NA

        if (value < 1.0)
        {
          value = 1.0;
        }
        else if (value > limit)
        {
          value = limit;
        }

        this.ctgTheta = value;
      }
    }

    /// <summary>
    /// Spacing increment [m]
    /// </summary>
    /// <remarks>
    /// Lower limit is 0.001 m
    /// Upper limit is 0.1 m
    /// </remarks>
    public double SpacingIncrement
    {
      get { return spacingIncrement; }
      set
      {
        // Out-of-range input is ignored silently and the previous value stays. It is not clamped.
        // The field starts at 0.0, so the constructor assignment is what gives it a valid value.
        if (value < 0.001 || value > 0.1)
        {
          return;
        }

        this.spacingIncrement = value;
      }
    }



    /// <summary>
    /// Extreme stirrups arrangement. It can be by half step or by one step.
    /// </summary>
    public ArrangementType ExtremeStirrupsArrangement
    {
      get;
      set;
    }

    /// <summary>
    /// Defines the width of the reinforcement zone
    /// </summary>
    /// <remarks>
    /// Lower limit is 0.001 (1 mm)
    /// Upper limit is 1 m
    /// </remarks>
    public double ZoneWidth
    {
      get { return zoneWidth; }
      set
      {
        // As with SpacingIncrement, input outside 0.001 to 1.0 leaves the previous value
        // unchanged.
        if (value < 0.001 || value > 1.0)
        {
          return;
        }

        this.zoneWidth = value;
      }
    }

    /// <summary>
    /// Step (distance) between two adjacent stirrup sectors
    /// </summary>
    /// <remarks>
    /// Lower limit for step is 0.01 m
    /// Upper limit for step is 1 m
    /// </remarks>
    public double Step
    {
      get { return step; }
      set
      {
        // Input outside 0.01 to 1.0 is ignored and the previous step stays.
        if (value < 0.01 || value > 1.0)
        {
          return;
        }

        this.step = value;
      }
    }


    /// <summary>
    /// If true then design will be done just for minimum reinforcement according to defined increment
    /// </summary>
    public bool IncludeMinimumReinforcement
    {
      get;
      set;
    }


    /// <summary>
    /// If true then design will take crack restrictions into account, using error proportional to the size of prestrain
    /// </summary>
    public bool UseCrackRestriction
    {
      get;
      set;
    }

    /// <summary>
    /// Default constructor. Initializes properties to default values.
    /// </summary>
    public BeamParametersData()
    {
      SelfWeightGamma = 1.35;
      LongTermParticipation = 1.0;  //  FIKSNO EC0
      DesignOnEdgeMoments = true;
      MinimumReinforcement = 0.0002;
      NumberOfStirrupArms = 2;
      StirrupsInclinationIndex = 2;
      // Assigned to the field, not the property, so the constructor skips the annex lookup and the
      // clamp. This keeps 2.0 even if the active annex limit is lower, until CtgTheta is set
      // again.
      ctgTheta = 2.0;
      // Each default here passes through its property setter, so it has to lie inside that
      // setter's range. Otherwise the field would stay 0.0.
      SpacingIncrement = 0.04;
      ZoneWidth = 0.1;
      Step = 0.5;
      IncludeMinimumReinforcement = true;
    }
  }

  [Serializable]
  public class BeamReinforcementData
  {
    /// <summary>
    /// List of crack results for the provided reinforcement area
    /// </summary>
    public List<CrackResultsForProvidedReinforcementArea> CrackResultForProvidedReinfo
    {
      get;
      set;
    }

    /// <summary>
    /// List of main rod results (total area of main rods will be between defined limits)
    /// </summary>
    public List<MainRodData> RodList
    {
      get;
      set;
    }
    /// <summary>
    /// List of stirrups results (for every span and for left edge)
    /// </summary>
    public List<ReinforcementSection> SectionList
    {
      get;
      set;
    }

    /// <summary>
    /// List of zone statistics
    /// </summary>
    public List<ReinforcementZone> ZoneList
    {
      get;
      set;
    }

    /// <summary>
    /// Position of extreme stirrups sector (not always model size)
    /// </summary>
    public double ExtremeStirrupsPosition
    {
      get;
      set;
    }

    public double Crd
    {
      get;
      set;
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public BeamReinforcementData()
    {
      // Only the crack result list is created here. RodList, SectionList and ZoneList stay null
      // until a caller assigns them.
      ExtremeStirrupsPosition = 0.05;
      CrackResultForProvidedReinfo = new List<CrackResultsForProvidedReinforcementArea>();
    }
  }
  #endregion
}
