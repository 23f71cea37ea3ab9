/// <summary>
/// A pair of crop and product quantity caps for one offer key.
/// </summary>
public class OffersQuantityModel
{
    public int cropQuantity;
    public int productQuantity;
}
