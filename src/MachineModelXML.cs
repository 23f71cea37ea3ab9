//model class used to hold the machine information. which will be got from the xml.
public class MachineModelXML {

	public string name;
	public int unlock_Hours;
	public int unlock_Minutes;
	public int upgrade_Hours;
	public int upgrade_Minutes;
	public int unlockingLevel;
	public int unlockingCost;
}
