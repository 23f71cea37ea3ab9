/*
 * Extension helpers for timestamps, for switching a MonoBehaviour on a Transform, and for reading
 * values from XML. XML can be read forward-only with an XmlReader or by XPath lookups on an
 * XmlNode. The XmlNode helpers build on each other: TryGetInt and TryGetFloat read their text
 * through TryGetString, and TryGetSize and TryGetXYZ read three child floats through TryGetFloat.
 */
using System.Xml;
using UnityEngine;

namespace ExtensionsNs
{
	/// <summary>
	/// Ext - static class for extension methods
	/// </summary>
	public static class Ext
	{
        public static string ToTimeStamp(this System.DateTime dt)
        {
            // The "o" round-trip format writes an ISO 8601 string with fractional seconds and
            // time-zone information, so DateTime can parse it back without loss.
            return dt.ToString("o");
        }

        /// <summary>
        /// Switch transform script
        /// </summary>
        /// <typeparam name="T">used component type</typeparam>
        /// <param name="trans">transform</param>
        /// <param name="isEnabled">switch enabled/disabled</param>
        public static void ComponentSwitch<T>(this Transform trans, bool isEnabled) where T : MonoBehaviour
        {
            // Only the first component of type T on this Transform's GameObject is switched. If
            // none is attached, the call does nothing.
            var component = trans.GetComponent(typeof (T)) as MonoBehaviour;

            if (component != null)
            {
                component.enabled = isEnabled;
            }
        }

        /// <summary>
        /// ReadToFollowing searches forward only, so callers must request elements in document
        /// order; a name that was already passed returns false. Reading the content moves the
        /// reader past the element's end tag, ready for the next call.
        /// </summary>
        public static bool SelectNextAndRead(this XmlReader reader, string nodeId, out string destignation)
        {
            var result = reader.ReadToFollowing(nodeId);

            destignation = null;
            if (result)
            {
                destignation = reader.ReadElementContentAsString();
            }
            return result;
        }
        /// <summary>
        /// Works like the string overload, except that content which can't be read as an integer
        /// throws instead of returning false.
        /// </summary>
        public static bool SelectNextAndRead(this XmlReader reader, string nodeId, out int destignation)
        {
            var result = reader.ReadToFollowing(nodeId);

            destignation = 0;
            if (result)
            {
                destignation = reader.ReadElementContentAsInt();
            }
            return result;
        }
	}

	public static class XmlNodeExtender
	{
		public static bool TryGetString(this System.Xml.XmlNode node , string xpath, out string result)
		{
			result = string.Empty;
			var n = node.SelectSingleNode(xpath);
			// Result is null, not empty, when the XPath matches nothing. InnerXml returns any
			// child markup as-is, so nested tags come back as text.
			result = (n == null) ? null : n.InnerXml;
			return (n != null);
		}

		public static bool TryGetInt(this System.Xml.XmlNode node , string xpath, out int result)
		{
			result = 0;
			string str = null;
			bool boolResult = TryGetString(node, xpath, out str);
			// The && skips parsing when the node is missing. Both kinds of failure leave result at
			// 0.
			boolResult = boolResult && int.TryParse (str, out result);
			return boolResult;
		}


		public static bool TryGetFloat(this System.Xml.XmlNode node , string xpath, out float result)
		{
			result = 0;
			string str = null;
			bool boolResult = TryGetString(node, xpath, out str);
			// Parsing follows the current culture's number format.
			boolResult = boolResult && float.TryParse (str, out result);
			return boolResult;
		}

        public static bool TryGetSize(this System.Xml.XmlNode node, string xpath, out Vector3 result)
        {
            result = Vector3.zero;

            if (node == null)
            {
                return false;
            }
            var n = node.SelectSingleNode(xpath);

            if (n == null)
            {
                return false;
            }
            // Children that are missing or fail to parse stay 0, yet the method still returns
            // true: a node holding only a width child of 2 gives (2, 0, 0).
            float width = 0, height = 0 , depth = 0;

            TryGetFloat(n, "width", out width);
            TryGetFloat(n, "height", out height);
            TryGetFloat(n, "depth", out depth);

            result.Set(width, height, depth);
            return true;
        }


        public static bool TryGetXYZ(this System.Xml.XmlNode node, string xpath, out Vector3 result)
        {
            result = Vector3.zero;
            if (node == null )
            {
                return false;
            }
            var n = node.SelectSingleNode(xpath);

            if (n == null)
            {
                return false;
            }
            // Same rule as TryGetSize: a missing or unparseable x, y or z becomes 0 and the result
            // is still true.
            float x = 0, y = 0, z = 0;
            TryGetFloat(n, "x", out x);
            TryGetFloat(n, "y", out y);
            TryGetFloat(n, "z", out z);

            result.Set(x,y,z);
            return true;
        }
	}
}
