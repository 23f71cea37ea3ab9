//local model class used to hold information about decoration in Shop
public class DecorationLocal
{
    public DecorationLocal(){}
    public string SpriteName;    
    public int CashCost;    
    public int DiamondCost; 
    public bool IsAnimated; 
}
