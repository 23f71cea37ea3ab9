/*
 * Shared game-wide declarations: enums for box states, object kinds, loading modes, achievements
 * and tile states, plain data structs, and interfaces for a prefs store, position and rank key
 * names, and a prefs-refresh receiver.
 */
using UnityEngine;

internal struct ABCDStruct
{
    public uint A;
    public uint B;
    public uint C;
    public uint D;
};

public enum MysteryBoxType
{
    OpenOwn=0,
    CloseOwn=1,
    Close = 2,
    Open = 3
};

/// <summary>
/// Members after tile are numbered implicitly, and the line holding tree and fields declares two
/// members, so tree is 13, fields 14, rss 15 and planeDeliveryCount 16; inserting a member shifts
/// every later number.
/// </summary>
public enum objectType
{
    tile = 0,
    alreadyPlacedMachine,
    storeMachine,
    decoration,
    stash,
    user,
    specailOffer,
    mysteryBox,
    achievement,
    boatorders,
    boatmodel,
    spinwheel,
    planeorders,
    tree,fields,
    rss,
    planeDeliveryCount
};
public enum gameLoadingMode
{
    loadingOwnFarm,
    visitingFriend,
    returningFromFriend

}

public enum GameType
{
	Start=0,
	Normal,
	Neighbour
}

public enum arithMatic
{
	add,
	subtract
};

/// <summary>
/// Numbering starts at 1, so the default value 0 matches no member.
/// </summary>
public enum achievementId
{
	lordOfThesky = 1,
	weedBoss = 2,
	greenThumbs = 3,
	skunkFarmer = 4,
	shroomFarmer = 5,
	Moonshiner = 6,
	moonshineLegend = 7,
	cakeBoss = 8,
	landOwner = 9,
	boatOrders = 10,
	boatDeliveries = 11
	
};

public struct achivementStage
		{
			
			public int count;
			public int xps;
			public int gems;
			public string description;
		};

public interface IGlobalRefreshReceiver
{
    /// <summary>
    /// The method name matches the notification id string that GlobalRefreshRetranslator sends by
    /// SendMessage, so implementers on that GameObject receive the broadcast.
    /// </summary>
    void DoReadFromPrefs();
}

public enum UserInteraction
{
    OpenedBox = 0
        ,ClosedBox
}

public enum TileState
{
    empty = 0,        
    filled = 1
};


public interface IConstantsHelper
{
    string positionX { get; }
    string positionY { get; }
    string rotationY { get; }
    string rankId { get; }
}

public interface IPlayerPrefs
{
    int GetInt(string key, int defaultValue);
    void SetInt(string key, int value);
    float GetFloat(string key, float defaultValue);
    void SetFloat(string key, float value);
    string GetString(string key, string defaultValue);
    void SetString(string key, string value);
    string LastTimeStamp { get; }
    void SetTimeStamp(string newTimeStamp);
    bool HasKey(string key);
    void Flush();
}
