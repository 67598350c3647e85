using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What the first condition that holds decides.
/// </summary>
public enum ConditionShowMode
{
  ShowIfFirstCondition
}

/// <summary>
/// A condition that a flow conditional tries.
/// </summary>
public abstract class FlowCondition
{
  public abstract bool IsMet();
}

/// <summary>
/// Decides whether a screen of the flow shows.
/// </summary>
public abstract class FlowConditionalBase
{
  private struct Entry
  {
    public FlowCondition Condition;
    public int Priority;
    public ConditionShowMode Mode;
  }

  private readonly List<Entry> conditions = new List<Entry>();

  protected void AddCondition(FlowCondition condition, int priority, ConditionShowMode mode)
  {
    this.conditions.Add(new Entry { Condition = condition, Priority = priority, Mode = mode });
  }

  protected abstract bool IsConditionalActive();

  /// <summary>
  /// Never while not active; else the conditions are tried in ascending priority and the first that
  /// holds decides by its mode. Where none holds, the screen does not show.
  /// </summary>
  public bool ShouldShow()
  {
    if (!this.IsConditionalActive())
    {
      return false;
    }
    foreach (Entry entry in this.conditions.OrderBy(e => e.Priority))
    {
      if (entry.Condition.IsMet())
      {
        return entry.Mode == ConditionShowMode.ShowIfFirstCondition;
      }
    }
    return false;
  }
}
