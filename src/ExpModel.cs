//model class for experience manager.
//EX:For a level what is the experience required to go to next level. 
public class ExpModel  
{
    public int level;
    public int exp;
    public int offerSum;
	
	
}
