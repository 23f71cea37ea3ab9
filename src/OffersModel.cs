/// <summary>
/// Plain data for one offer: key, item, type, reward, experience, icon and plane count.
/// </summary>
public class OffersModel
{
    public int offerChance;
    public string name;
    public string type;
    public float offerReward;
    public int xp;
    public int productsInPlaneOffers;
    public string iconname;
}
