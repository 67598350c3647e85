public class ConsumableScreenConditional : FlowConditionalBase
{
  public ConsumableScreenConditional()
  {
    // Shows the screen right after a race team purchase.
    this.AddCondition(new JustBoughtRaceTeamCondition(), 0, ConditionShowMode.ShowIfFirstCondition);
  }

  /// <summary>
  /// Always active, so the added condition alone decides.
  /// </summary>
  protected override bool IsConditionalActive()
  {
    return true;
  }
}
