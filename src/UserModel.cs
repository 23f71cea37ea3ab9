using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utils;

/// <summary>
/// Player profile. Level, XP and goal XP setters send change notifications. Coin and diamond
/// changes go through setCoins and setDiamonds, which record a user delta.
/// </summary>
public class UserModel 
{
    #region Private varibales
    private int level;
    private int currentExp;
    private string userName;
    private string facebookId;
    private string twitterId;
    private bool facebookLoggedOn;
    private bool twitterLoggedOn;
    private long coins;
    private int diamonds;
    private int goalExp;
    private int planestate;
    private int boatstate;
    private int stashstate;
    private int max_cid;
    private int tutorialStage;
    #endregion

    #region Public Members

    public int Level
    {
        get
        {
            return this.level;
        }
        set
        {
            this.level = value;
            GlobalNotifier.Notify<int>(GlobalNotifier.DataChangedNotificationId.LevelChanged, this.level);
        }
    }

    public int Xp
    {
        get
        {
            return this.currentExp;
        }
        set
        {
            this.currentExp = value;
            GlobalNotifier.Notify<int>(GlobalNotifier.DataChangedNotificationId.ExperienceChanged, this.currentExp);
        }
    }

    /// <summary>
    /// Gets or sets the name of the user.
    /// </summary>
    /// <value>The name of the user.</value>
    public string UserName
    {
        get
        {
            return this.userName;
        }
        set
        {
            this.userName = value;
        }
    }

    /// <summary>
    /// Gets or sets the facebook identifier.
    /// </summary>
    /// <value>The facebook identifier.</value>
    public string FacebookId
    {
        get
        {
            return this.facebookId;
        }
        set
        {
            this.facebookId = value;
        }
    }

    /// <summary>
    /// Gets or sets the twitter identifier.
    /// </summary>
    /// <value>The twitter identifier.</value>
    public string TwitterId
    {
        get
        {
            return this.twitterId;
        }
        set
        {
            this.twitterId = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UserModel"/> is facebook logged on.
    /// </summary>
    /// <value><c>true</c> if facebook logged on; otherwise, <c>false</c>.</value>
    public bool FacebookLoggedOn
    {
        get
        {
            return this.facebookLoggedOn;
        }
        set
        {
            this.facebookLoggedOn = value;
        }
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="UserModel"/> is twitter logged on.
    /// </summary>
    /// <value><c>true</c> if twitter logged on; otherwise, <c>false</c>.</value>
    public bool TwitterLoggedOn
    {
        get
        {
            return this.twitterLoggedOn;
        }
        set
        {
            this.twitterLoggedOn = value;
        }
    }

    /// <summary>
    /// Gets or sets the current in hand coins.
    /// </summary>
    /// <value>The coins.</value>
    public long Coins
    {
        get
        {
            return this.coins;
        }
        set
        {
            this.coins = value;
        }
    }

    /// <summary>
    /// Gets or sets the diamonds.
    /// </summary>
    /// <value>The diamonds.</value>
    public int Diamonds
    {
        get
        {
            return this.diamonds;
        }
        set
        {
            this.diamonds = value;
        }
    }

    /// <summary>
    /// Sets the coins.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="operation">Operation.</param>
    public void setCoins(int value, arithMatic operation)
    {
        DeltaManager.sharedDeltaManager().UpdateObject(string.Empty, objectType.user);
        switch(operation)
        {
            case arithMatic.add:
                coins += value;
                
                if(coins < 0)
                {
                    coins = 0;
                }
                break;
            case arithMatic.subtract:
                coins -= value;
                
                if(coins < 0)
                {
                    coins = 0;
                }
                break;
        }
    }


    /// <summary>
    /// Sets the diamonds.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="operation">Operation.</param>
    public void setDiamonds(int value, arithMatic operation)
    {
        DeltaManager.sharedDeltaManager().UpdateObject(string.Empty, objectType.user);
        switch(operation)
        {
            case arithMatic.add:
                diamonds += value;
                
                if(diamonds < 0)
                {
                    diamonds = 0;
                }
                break;
            case arithMatic.subtract:
                diamonds -= value;
                
                if(diamonds < 0)
                {
                    diamonds = 0;
                }
                FacebookEventsController.Instance.PostDiamondsSpendEvent(value);
                break;
        }
    }

    /// <summary>
    /// Gets or sets the goal xp.
    /// </summary>
    /// <value>The goal xp.</value>
    public int GoalXp
    {
        get
        {
            return this.goalExp;
        }
        set
        {
            this.goalExp = value;
            GlobalNotifier.Notify<int>(GlobalNotifier.DataChangedNotificationId.GoalExperienceChanged, this.goalExp);
        }
    }

    /// <summary>
    /// Gets or sets the state of the plane.
    /// </summary>
    /// <value>The state of the plane.</value>
    public int planeState
    {         
        get
		{
			return planestate;
		}
		set
        {
            planestate = value;
		}
    }

    /// <summary>
    /// Gets or sets the state of the boat.
    /// </summary>
    /// <value>The state of the boat.</value>
    public int boatState
    {         
        get
        {
            return boatstate;
        }
        set
        {
            boatstate = value;
        }
    }

    /// <summary>
    /// Gets or sets the state of the stash.
    /// </summary>
    /// <value>The state of the stash.</value>
    public int stashState
    {         
        get
        {
            return stashstate;
        }
        set
        {
             stashstate= value;
        }
    }

    /// <summary>
    /// Gets or sets the tutorial stage. 
    /// </summary>
    /// <value>The tutorial stage.</value>
    public int TutorialStage
    {
        get
        {
            return this.tutorialStage;
        }
        set
        {
            this.tutorialStage = value;
            DeltaManager.sharedDeltaManager().UpdateObject(string.Empty, objectType.user);
        }
    }

    /// <summary>
    /// Gets or sets the max cid.
    /// </summary>
    /// <value>The max cid.</value>
    public int MaxCid
    {
        get
        {
            return this.max_cid;
        }
        set
        {
            this.max_cid = value;
        }
    }

    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="UserModel"/> class.
    /// </summary>
    public UserModel()
    {
    }
    
    #endregion

    /// <summary>
    /// Creates the new user.
    /// </summary>
    public void createNewUser()
    {
        GameController.playsession = 1;
        userName = "Playername";
        facebookId = "NotLoggedin";
        twitterId = "NotLoggedin";
        facebookLoggedOn = false;
        twitterLoggedOn = false;
        diamonds = 30;
        coins = 1500;
        level = 1;
        currentExp = 1;
        // Goal XP for a new user is the level-1 requirement.
        goalExp = LevelForExpManager.GetExp(1);
        planestate = 1;
        boatstate = 1;
        stashstate = 1;
        max_cid = 1;
        tutorialStage = 1;
    }

    /// <summary>
    /// Gets the as json.
    /// </summary>
    /// <returns>The as json.</returns>
    public string getAsJson()
    {
        return "{\"name\":\""+ Utils.JsonSerializer.Escape(userName) +"\",\"diamonds\":"+ diamonds +",\""+ 
            "cash\":"+ coins +",\"level\":"+ level +",\"currentExp\":"+ currentExp +",\""+ 
            "goalExp\":" + goalExp + ",\"planeState\":" + planeState + ",\"" + 
            "user_next_cid\":" + max_cid + ",\"tutorialState\":" + tutorialStage + ",\"" + 
            "boatState\":" + this.boatState + ",\"stashState\":" + this.stashState + "}";
    }

    public Dictionary<string, object> getMap()
    {        
        // Gives the same fields as getDictionary, but every value goes through a JSON round trip.
        ELMap _map = new ELMap(Utils.JsonSerializer.Decode(getAsJson()) as Hashtable);
        return new Dictionary<string, object>(_map.GetDictionary());
    }

    public Dictionary<string, object> getDictionary()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("name", userName);
        dict.Add("diamonds", diamonds);
        dict.Add("cash", coins);
        dict.Add("level", level);
        dict.Add("currentExp", currentExp);
        dict.Add("goalExp", goalExp);
        dict.Add("planeState", planeState);
        dict.Add("boatState", boatState);
        dict.Add("stashState", stashState);
        dict.Add("user_next_cid", max_cid);
        dict.Add("tutorialState", tutorialStage);
        return dict;
    }

    public void populateModelFromServer(ELMap map)
    {
        this.userName = map.GetStringValueForKey("name", "Playername");
        this.level = map.GetIntValueForKey("level", 1);
        this.diamonds = map.GetIntValueForKey("diamonds", 30);
        this.coins = map.GetLongValueForKey("cash", 1500);
        this.currentExp = map.GetIntValueForKey("currentExp", 1);
        this.goalExp = map.GetIntValueForKey("goalExp", LevelForExpManager.GetExp(1));
        this.planeState = map.GetIntValueForKey("planeState", 1);
        this.boatState = map.GetIntValueForKey("boatState", 1);
        // The default stash state here is 0, while createNewUser uses 1.
        this.stashState = map.GetIntValueForKey("stashState", 0);
        this.tutorialStage = map.GetIntValueForKey("tutorialState", 1);
        // The default for the next cid is 1000, while createNewUser sets 1.
        this.max_cid = map.GetIntValueForKey("user_next_cid", 1000);
    }
}
