/// <summary>
/// Holds while a race team purchase is recorded.
/// </summary>
public class JustBoughtRaceTeamCondition : FlowCondition
{
  /// <summary>
  /// The purchase is made outside this program, and nothing in it sets this record.
  /// </summary>
  public static bool PurchaseRecorded;

  public override bool IsMet()
  {
    return PurchaseRecorded;
  }
}
