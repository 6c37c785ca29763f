/*
 * Reads four version bytes and a platform id from a CSV config once, when the shared instance is
 * created, and exposes them.
 */
using UnityEngine;
using System;
	[System.Serializable]
	public class VersionManager
	{
		private static  VersionManager mInstance;
		
		private  readonly string VERSION_CONFIG = "config/Version/Version.csv";
		
		private  readonly int VERSION_LENGTH = 4;
		
		/// <summary>
		/// Always four bytes, all zero when the config cannot be read; GetVersion returns this
		/// array itself, so writes by a caller change it.
		/// </summary>
		private byte[] mVersion;
		
		private uint mPlatformId;

		public VersionManager()
		{
			mVersion = new byte[VERSION_LENGTH];
			LoadVersion();
		}
		
		public static VersionManager Instance()
		{
			if (mInstance == null) mInstance = new VersionManager();
			return mInstance;
		}
		
		public virtual byte[] GetVersion()
		{
			return mVersion;
		}
		
		public virtual uint GetPlatformId()
		{
			return mPlatformId;
		}
		
		private void LoadVersion()
		{
			Csv csv = new Csv (VERSION_CONFIG);
			if (csv.CanRead ()) {
				// Convert.ToByte throws for values outside 0 to 255.
				mVersion [0] = System.Convert.ToByte (csv.ReadInt ());
				mVersion [1] = System.Convert.ToByte (csv.ReadInt ());
				mVersion [2] = System.Convert.ToByte (csv.ReadInt ());
				mVersion [3] = System.Convert.ToByte (csv.ReadInt ());
				mPlatformId = csv.ReadUInt ();
			}
			csv.Close ();
			csv = null;
		}


	}
