/// <summary>
/// A listener of OSXEvents' application events.
/// </summary>
public delegate void OSXEvents_Delegate();
