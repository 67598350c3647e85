using System;

/// <summary>
/// One offer of SpecialOffers.Offers.
/// </summary>
[Serializable]
public class SpecialOffer {
}
