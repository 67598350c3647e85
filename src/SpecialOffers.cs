using System;
using System.Collections.Generic;

[Serializable]
public class SpecialOffers {
  /// <summary>
  /// Starts empty rather than null, so a new instance can be iterated directly.
  /// </summary>
  public List<SpecialOffer> Offers = new List<SpecialOffer>();
}
