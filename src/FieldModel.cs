/// <summary>
/// Plain data holder for a field's name, level, price, type and deeds.
/// </summary>
public class FieldModel  
{
	public string name;
	public int level;
	public int price;
	public string type;
	public int deeds;
	
}
