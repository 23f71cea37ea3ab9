/*
 * Player progress record for one achievement. It holds the metadata id, the stage (1 means no tier
 * reached, up to 4), the points, the pending-reward flag (1 pending, 0 not) and a client id.
 * Records are built fresh from metadata or filled property by property. getMap turns the record
 * into an ELMap by decoding its own JSON text.
 */
using Utils;
using System.Collections;

public class UserAchievement
{
	/* constants*/
	private const string KEY_META_ID = "metaModelId";
	private const string KEY_CURRENT_STAGE = "currentStage";
	private const string KEY_CURRENT_POINTS = "currentPoints";
	private const string KEY_IS_COMPLETED = "isCompleted";
	private const string KEY_C_ID = "cid";
	
	//variables
	private int _cid;
	private int _metaModelId;
	private int _currentStage;
	private int _currentPoints;
	private int _isCompleted;
	
	public UserAchievement ()
	{
		
	}
	
	/// <summary>
	/// A fresh record starts at stage 1 with zero points and no pending reward, and is stamped with
	/// the client id from GameStateManager.
	/// </summary>
	public UserAchievement (AchievementMeta meta)
	{
		_metaModelId = meta.Id;
		_isCompleted = 0;
		_currentStage = 1;
		_currentPoints = 0;
		cid = GameStateManager.Instance ().getClientId ();
	}
	
	//properties
	
	public int metaModelId {
		get {
			return _metaModelId;
		}
		set {
			_metaModelId = value;
		}
	}
	
	public int currentStage {
		get {
			return _currentStage;
		}
		set {
			_currentStage = value;
		}
	}
	
	public int currentPoints {
		get {
			return _currentPoints;
		}
		set {
			_currentPoints = value;
		}
	}
	
	public int isCompleted {
		get {
			return _isCompleted;
		}
		set {
			_isCompleted = value;
		}
	}
	
	public int cid {
		get {
			return _cid;
		}
		set {
			_cid = value;
		}
	}
	
	public string getJsonString ()
	{
		
		// The JSON is built by hand: metaModelId and currentStage are written as quoted strings,
		// while points, cid and isCompleted are written as bare numbers.
		string jsonString = "{\"" + KEY_META_ID + "\":\"" + _metaModelId + 
			"\",\"" + KEY_CURRENT_STAGE + "\":\"" + _currentStage + 
			"\",\"" + KEY_CURRENT_POINTS +  "\":" + _currentPoints +
			",\"" + KEY_C_ID + "\":"+cid +
			",\"" + KEY_IS_COMPLETED + "\":" + _isCompleted + "}";
		
		return jsonString; 
	}
	
	public ELMap getMap(){
		return new ELMap(Utils.JsonSerializer.Decode(getJsonString()) as Hashtable);
	}
}
