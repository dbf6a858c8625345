/*
 * ServerDesc components describe a server by host, port and a serialized list of define strings;
 * NameServerDesc and NamePortServerDesc take the host, and then the port, from serialized fields.
 * ServerSettings holds a list of these descriptors along with a platform and version.
 * ServerSettingsAccessor wraps one ServerSettings and, on every read of Current, returns the first
 * descriptor carrying the RELEASE_STORE define.
 */
using System;
using SollaRix.Services.Enums;
using UnityEngine;

namespace SollaRix.Client.Network
{
	public class ServerDesc : MonoBehaviour
	{
		[SerializeField]
		string[] defines;

		public virtual string HostName
		{
			get
			{
				return "gameserver.example";
			}
		}

		public virtual int Port
		{
			get
			{
				return 15242;
			}
		}

		/// <summary>
		/// Exact, case-sensitive match against each define; false when none match.
		/// </summary>
		public bool HasDefine(string def)
		{
			for (int i = 0; i < defines.Length; i++)
			{
				if (defines[i] == def)
				{
					return true;
				}
			}
			return false;
		} 
	}

	public class ServerSettings : MonoBehaviour
	{
		public Platform platform;

		public ServerDesc current;

		public ServerDesc[] list;

		private string _version;

		public string Version
		{
			get
			{
				// The fallback is assigned on first read and cached, so later reads return the
				// same string.
				if (String.IsNullOrEmpty(_version))
				{
					_version = "0.36";
				}
				return _version;
			}
		}

		/// <summary>
		/// Returns the first descriptor in list order that has the define, or null when none does.
		/// </summary>
		public ServerDesc FindFirstWithDefine(string define)
		{
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i].HasDefine(define))
				{
					return list[i];
				}
			}
			return null;
		}
	}

	public class ServerSettingsAccessor
	{
		readonly ServerSettings serverSettings;

		readonly Platform platform;

		public ServerSettingsAccessor(ServerSettings serverSettings)
		{
			this.serverSettings = serverSettings;
			this.platform = Platform.Android;
		}

		public ServerDesc Current
		{
			get
			{
				return serverSettings.FindFirstWithDefine("RELEASE_STORE");
			}
		}

		public Platform Platform
		{
			get
			{
				return platform;
			}
		}

		public string Version
		{
			get
			{
				return serverSettings.Version;
			}
		}
	}

	public class NameServerDesc : ServerDesc
	{
		[SerializeField]
		string hostName;

		public override string HostName
		{
			get
			{
				return hostName;
			}
		}

		public override int Port
		{
			get
			{
				return 15242;
			}
		}
	}

	public class NamePortServerDesc : NameServerDesc
	{
		[SerializeField]
		int port;

		public override int Port
		{
			get
			{
				return port;
			}
		}
	}
}
