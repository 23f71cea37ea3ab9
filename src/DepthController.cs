/*
 * Maps each depth type to a base NGUI depth, filled once in the static constructor. GrassOuter and
 * GrassCenter share 35 and TileHolder is 36.
 */
using System.Collections.Generic;

public static class DepthController 
{
    public enum DepthTypes {
        GrassOuter,
        GrassCenter,
        TileHolder,
    }

    static Dictionary<DepthTypes, int> DepthData;

    static DepthController()
    {
        DepthData = new Dictionary<DepthTypes, int>();
        _add(DepthTypes.GrassOuter, 35);
        _add(DepthTypes.GrassCenter, 35);
        _add(DepthTypes.TileHolder, 36);
    }

    static void _add(DepthTypes id, int value) {
        DepthData.Add(id, value);
    }

    /// <summary>
    /// TryGetValue leaves val at 0 for a type without an entry, so an unregistered type yields
    /// depth 0.
    /// </summary>
    public static int get(DepthTypes id){
        int val = 0;
        DepthData.TryGetValue(id, out val);
        return val;
    }
}
