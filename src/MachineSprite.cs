/*
 * Builds and parses machine sprite names of the form machine_{main}_{rank}_0 or
 * machine_{main}_junk, choosing the form from a type id and a rank.
 */
using System;
using System.Text.RegularExpressions;

public class MachineSprite {
    public MachineSprite() {}
    public enum TypeId {
        undefined            =     0,
        junk                 =     1,
        closed               =     2,
        ranked               =     3,
        covered              =    99,
        coveredWithBow       =  -99,
    }
    
    /// <summary>
    /// The pattern is unanchored, so it matches anywhere in the string. For example,
    /// "machine_press_2_0" gives the main part "press". A junk name has no number before "junk", so
    /// it yields an empty string.
    /// </summary>
    public static readonly Regex searchRegex = new Regex(@"machine_(?<mainpart>[^_]+)_\d+_(\d+|closed|junk).*");

    public static string GetSpriteMainNamePart(string fullSpriteName) {
        Match match = searchRegex.Match(fullSpriteName);
        Group group = match.Groups["mainpart"];
        return group.Success ? group.Value : string.Empty;
    }

    /// <summary>
    /// Integers outside the enum become undefined. For example, 7 with rank 0 gives
    /// "machine_press_junk", and 7 with rank 2 gives "machine_press_2_0".
    /// </summary>
    public static string GetSpriteName(int intTypeId, string mainSpriteName, int currentRank) {
        TypeId typeId = TypeId.undefined;
        if (Enum.IsDefined(typeof(TypeId), intTypeId)) {
            typeId = (TypeId)intTypeId;
        }        
        return GetSpriteName(typeId, mainSpriteName, currentRank);
    }
    public static string GetSpriteName(TypeId typeId, string mainSpriteName, int currentRank) {
        string result = string.Empty;
        switch (typeId) {
            case TypeId.closed:
            case TypeId.ranked:
            case TypeId.coveredWithBow:
                result = string.Format("machine_{0}_{1}_0", mainSpriteName, currentRank.ToString());
                break;
            case TypeId.undefined:
                if (currentRank > 0) {
					result = string.Format("machine_{0}_{1}_0", mainSpriteName, currentRank.ToString ());
				} else {
					result = string.Format ("machine_{0}_junk", mainSpriteName);
				}
                break;
            // junk and covered land here and get the junk name whatever the rank.
            default:
                result = string.Format("machine_{0}_junk", mainSpriteName);
                break;
        }
        return result;
    }
}
