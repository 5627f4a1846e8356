/*
 * Plain result holders for crack checks with provided reinforcement. Each named position carries
 * one result set for positive bending moment and one for negative bending moment. Each set holds a
 * crack width, two steel stresses, the moment and a critical moment.
 */
namespace EC2.Data
{
  public class CrackResultForOneSideBendingMomentForProvReinforcementArea
  {
    public double CrackWidth { get; set; }
    public double StressInAs1 { get; set; }
    public double StressInAs2 { get; set; }
    public double BendingMoment { get; set; }
    public double CriticalMoment { get; set; }
  }

  public class CrackResultsForProvidedReinforcementArea
  {
    public string Name { get; set; }
    public double Position { get; set; }
    public CrackResultForOneSideBendingMomentForProvReinforcementArea ResultForPositiveMoment { get; set; }
    public CrackResultForOneSideBendingMomentForProvReinforcementArea ResultForNegativeMoment { get; set; }

    /// <summary>
    /// Creates both side results up front, so callers can fill ResultForPositiveMoment and
    /// ResultForNegativeMoment on a new instance without null checks.
    /// </summary>
    public CrackResultsForProvidedReinforcementArea()
    {
      ResultForPositiveMoment = new CrackResultForOneSideBendingMomentForProvReinforcementArea();
      ResultForNegativeMoment = new CrackResultForOneSideBendingMomentForProvReinforcementArea();
    }
  }
}
