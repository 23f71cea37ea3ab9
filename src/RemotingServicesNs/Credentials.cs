/*
 * Holds login identity and metadata as string entries in the inherited key-value store, with a
 * named property for each. It can check that required fields are present, compare records by
 * timestamp text, and log a copy with the password removed. It also converts itself to and from
 * UTF-8 JSON bytes with a size cap.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using MiniJSON;
using System;
using ExtensionsNs;
using _SysNs;

// Credentials contains primary user login information and common meta info for all exchangeable data
namespace RemotingServicesNs
{
	public class Credentials : DataPallet
	{
		#region static codec

		private static UTF8Encoding binaryCodec = new UTF8Encoding();

		#endregion

		#region constants

		public const string separator = "!!!-3--";
		/// <summary>
		/// Upper bound in bytes on the encoded JSON; BinarySerialize rejects results of this size
		/// or larger.
		/// </summary>
		const int maxsize = 262144;

		#endregion

		#region properties

		public string GlobalUserId
		{
			get { return Get ("GlobalUserId"); }
			set { Set ("GlobalUserId", value); }
		}

		public string DataFormatId
		{
			get { return Get ("DataFormatId"); }
			set { Set ("DataFormatId", value); }
		}

		public string TimeStamp
		{
			get { return Get ("TimeStamp"); }
			set { Set ("TimeStamp", value); }
		}

		public string GlobalPassword
		{
			get { return Get ("GlobalPassword"); }
			set { Set ("GlobalPassword", value); }
		}

		public string UserDisplayName
		{
			get { return Get ("UserDisplayName"); }
			set { Set ("UserDisplayName", value); }
		}

        public string FacebookId
        {
            get { return Get ("FacebookId"); }
            set { Set ("FacebookId", value); }
        }

        public string GoogleId
        {
            get { return Get ("GoogleId"); }
            set { Set ("GoogleId", value); }
        }
		
		public static bool IsCorrect(Credentials credentials)
		{
			if (credentials == null) 
			{
				return false;
			}
            // Only GlobalUserId, GoogleId, GlobalPassword and DataFormatId must be non-empty;
            // FacebookId and UserDisplayName are not checked.
            bool result = string.IsNullOrEmpty (credentials.GlobalUserId) ||
                string.IsNullOrEmpty (credentials.GoogleId) ||
                string.IsNullOrEmpty (credentials.GlobalPassword) ||
                string.IsNullOrEmpty (credentials.DataFormatId);
            return !result;
		}

		#endregion

		#region public methods

		public bool IsEarler(Credentials other)
		{
			// Compares the timestamp strings as text, so equal stamps make both IsEarler and
			// IsLater true.
			return string.Compare (TimeStamp, other.TimeStamp) <= 0;
		}

		public bool IsLater(Credentials other)
		{
			return string.Compare (TimeStamp, other.TimeStamp) >= 0;
		}

		public void SetTimeStamp(DateTime newDateTime)
		{
			TimeStamp = newDateTime.ToTimeStamp ();
		}

		public void UpdateTimeStamp()
		{
			SetTimeStamp (DateTime.UtcNow);
		}

		public string GeneratePassword(string userId)
		{
			return "Gl-" + userId + "-psw";
		}

		public void print(string comment="credentials")
		{
			// Works on a clone so that removing the password leaves this object's entries intact.
			Credentials safeCopy = Clone ();
			if (safeCopy.Data != null) 
			{
				safeCopy.Data.Remove ("GlobalPassword");
			}
			_LOG.Info (comment + ":'" + safeCopy.Serialize () + "'");
		}

		public Credentials Clone()
		{
			DataPallet clone = new Credentials ();
			// The helper takes the destination by ref, hence the DataPallet variable; because it
			// is non-null, the helper fills it instead of replacing it.
			Clone (this, ref clone);
			return clone as Credentials;
		}

		#endregion

		#region binary serialization

		public byte[] BinarySerialize()
		{
			string json = Serialize ();
			// Serialize returns null when no store exists, and that case is reported as null
			// bytes.
			if(string.IsNullOrEmpty(json))
			{
				return null;
			}
			var result = binaryCodec.GetBytes(json);
			if(result.Length >= maxsize)
			{
				Debug.LogError("Error: too big size of serialized data. Alhorithm of serialization should be replaced");
				result = null;
			}
			return result;
		}

		public bool BinaryDeserialize(byte[] binary)
		{
			// Null input or text that decodes to empty discards the store and reports failure;
			// otherwise JSON parsing decides.
			if(binary == null)
			{
				DestroyData();
				return false;
			}
            string json = binaryCodec.GetString (binary);
            if (string.IsNullOrEmpty (json)) 
            {
                DestroyData ();
            } 
            else 
            {
                return Deserialize (json);
            }
			return false;
		}

		#endregion
	}
}
