//it is local class to hold machines slots information.
public class MachineSlotsLocal {
    public MachineSlotsLocal()
    {
        making = false;
        iconName = string.Empty;
        timeSpan = string.Empty;
        secondsLeft = 0;                      
        isTimeSet = false;
    }
	
	public bool making;                    
    
    public string timeSpan;                   // time to show in time label
    public int secondsLeft=0;                      // time left in seconds   
    public bool isTimeSet;                    // is time left set  
    public string iconName = string.Empty;
}
