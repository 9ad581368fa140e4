// Stand-in for LtfsMgmtLib, the management library of the LtfsMgr service, which is not here:
// only the members that LtfsApi10 uses.
using System.Diagnostics;
using Microsoft.Win32;

namespace LtfsMgmtLib
{
	public class CRollbackPoint
	{
		public int		Generation	{ get; set; }
		public string	DateTime	{ get; set; }
	}
}

namespace LtfsMgmtLib.Requests
{
	public class CFormatOptions
	{
		public string	TapeSerialNumber	{ get; set; }
		public string	TapeVolumeName		{ get; set; }
		public string	NameFilter			{ get; set; }
		public string	SizeFilter			{ get; set; }
		public string	SizeFilterUnit		{ get; set; }
		public bool		EjectAfterFormat	{ get; set; }
		public bool		PreventPolicyUpdate	{ get; set; }
		public bool		DisableCompression	{ get; set; }
	}
}

namespace LtfsMgmtLib.Base
{
	// Most severe first: a logger writes the messages whose level is at or below its own.
	public enum EMessageLevel
	{
		Error,
		Warning,
		Information,
		Debug
	}

	public abstract class CLogger
	{
		private EMessageLevel	m_eLogLevel;

		protected CLogger()
		{
			string strKeyName, strValueName;
			object roValue = null;

			if (GetComponentUniqueRegistryName(out strKeyName, out strValueName))
			{
				roValue = Registry.GetValue(strKeyName, strValueName, null);
			}
			m_eLogLevel = (roValue is int) ? (EMessageLevel)(int)roValue : EMessageLevel.Error;
		}

		protected CLogger(EMessageLevel eLogLevel)
		{
			m_eLogLevel = eLogLevel;
		}

		public abstract bool GetComponentUniqueRegistryName(out string strKeyName, out string strValueName);

		public void Write(EMessageLevel eLevel, string strMessage)
		{
			if (eLevel <= m_eLogLevel)
			{
				Trace.WriteLine(strMessage, eLevel.ToString());
			}
		}
	}
}
