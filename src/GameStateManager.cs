// singleton class for handling game state
public class GameStateManager
{

	/// <summary>
	/// Created on the first call to Instance().
	/// </summary>
	private static GameStateManager instance;
	
	private UserModel user;
	private UserModel userforCloudLevel;
	private UserModel neighbour;
	
	private bool shouldPostGameState;
	
	public bool ShouldPostGameState
	{
		get{return shouldPostGameState;}
		set{shouldPostGameState = value;}
	}
	
	public UserModel User{
		get{
			return user;
		}
	}
	
	public UserModel Neighbour{
		get {
			return neighbour;
		}
	}
	
	public UserModel UserForCloudLevel{
		get {
			return userforCloudLevel;
		}
	}
	
	
	/// <summary>
	/// Creates all three user models up front, so User, Neighbour and UserForCloudLevel are
	/// non-null once the instance exists.
	/// </summary>
	private GameStateManager()
	{
		user = new UserModel();
		neighbour = new UserModel();
		userforCloudLevel = new UserModel();
	}
	public static GameStateManager Instance()
	{
		if(instance == null)
		{
			instance = new GameStateManager();
		}
		return instance;
	}
	
	public void populateManagersWithData()
	{
	}
	
	public void populateWhenReturningFromFriend()
	{
	}
	
	public void AllGameDataLoaded()
	{
	}
	
	
	private void populateUser()
	{
	}
	
   public void loadMachines()
	{
	}
	
	/// <summary>
	/// Returns the user's MaxCid and stores it plus one. With MaxCid 10 the caller gets 10 and the
	/// next call gets 11. It gives -1 with a popup only when user is null.
	/// </summary>
	public int getClientId()
	{
		if (user != null)
		{
			int retVal = user.MaxCid;
			user.MaxCid = retVal +1;
			return retVal;
		}
		else
		{
			GameController.PopupMessage("ERROR", "CID has issues", "Okey");
		}
		
		
		return -1;
	}
}
