/*
 * Exposes tape-format and rollback settings to COM clients and maps them onto the management
 * library's types. CLtfsRollbackPoint holds values copied from an internal rollback point and can
 * only be created inside this assembly. CLtfsFormatOption is filled in by the caller, then
 * ToInternalOption builds a CFormatOptions from it and splits the size filter into a number and a
 * unit. CLtfsObjectLogger tells its CLogger base which registry location holds its log settings.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

using LtfsMgmtLib;
using LtfsMgmtLib.Base;
using LtfsMgmtLib.Requests;

namespace LtfsApi10
{
	[Guid("F233AF71-CC48-489F-9760-09D3D7DF4517"), ProgId("LtfsApi10.LtfsRollbackPoint")]
	[ClassInterface(ClassInterfaceType.None)]
	public class CLtfsRollbackPoint
	{

		internal CLtfsRollbackPoint()
		{
			Generation = 0;
			DateTime = "";
		}
		internal CLtfsRollbackPoint(CRollbackPoint roSrc)
		{
			Generation = roSrc.Generation;
			DateTime = roSrc.DateTime;
		}

		public int		Generation	{ get; internal set; }
		public string	DateTime	{ get; internal set; }
	}

	[Guid("9BE1688B-D974-4C18-8664-F596D45C4C5A")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("LtfsApi10.LtfsFormatOption")]
	public class CLtfsFormatOption : ILtfsFormatOption
	{
		/// <summary>
		/// Strings start empty rather than null, so ToString and the size-filter regex in
		/// ToInternalOption have a value to work on.
		/// </summary>
		public CLtfsFormatOption()
		{
			TapeSerialNumber	= "";
			TapeVolumeName		= "";
			SizeFilter			= "";
			NameFilter			= "";
			EjectAfterFormat	= false;
			PreventPolicyUpdate	= false;
			DisableCompression	= false;
		}

		public string	TapeSerialNumber	{ get; set; }
		public string	TapeVolumeName		{ get; set; }
		public string	SizeFilter			{ get; set; }
		public string	NameFilter			{ get; set; }
		public bool		EjectAfterFormat	{ get; set; }
		public bool		PreventPolicyUpdate	{ get; set; }
		public bool		DisableCompression	{ get; set; }

		/// <summary>
		/// The two names are quoted and the filters are not.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sbDisp = new StringBuilder();

			sbDisp.AppendFormat("TSN='{0}'", TapeSerialNumber);
			sbDisp.AppendFormat(",TVN='{0}'", TapeVolumeName);
			sbDisp.AppendFormat(",SF={0}", SizeFilter);
			sbDisp.AppendFormat(",NF={0}", NameFilter);
			sbDisp.AppendFormat(",EAF={0}", EjectAfterFormat);
			sbDisp.AppendFormat(",PPU={0}", PreventPolicyUpdate);
			sbDisp.AppendFormat(",NC={0}", DisableCompression);

			return sbDisp.ToString();
		}

		internal static CFormatOptions ToInternalOption(ILtfsFormatOption roSrc)
		{
			CFormatOptions	roOpt = new CFormatOptions();
			roOpt.TapeSerialNumber = roSrc.TapeSerialNumber;		// Tape Serial number
			roOpt.TapeVolumeName = roSrc.TapeVolumeName;			// Tape Volume Name
			roOpt.NameFilter = roSrc.NameFilter;					// NameFilter
			roOpt.EjectAfterFormat = roSrc.EjectAfterFormat;		// Eject After Format
			roOpt.PreventPolicyUpdate = roSrc.PreventPolicyUpdate;	// Prevent Policy Update
			roOpt.DisableCompression = roSrc.DisableCompression;	// Disable Compression
			// If the regex below does not match, this raw text is kept and SizeFilterUnit is not
			// set here.
			roOpt.SizeFilter = roSrc.SizeFilter;

			// Accepts 1 to 10 digits, an optional K, M or G, and an optional B, ignoring case. For
			// example, "100M" gives "100" and "MiB", "512B" gives "512" and "B", and "1.5G" does
			// not match.
			Regex roSizeReg = new Regex(@"^(?<num>[0-9]{1,10})(?<unit>[KMG]?)B?$", RegexOptions.IgnoreCase);
			Match roMatch = roSizeReg.Match(roSrc.SizeFilter);
			if (roMatch.Success)
			{
				GroupCollection roGrp = roMatch.Groups;
				roOpt.SizeFilter = roGrp["num"].Value;
				roOpt.SizeFilterUnit = roGrp["unit"].Value;
				if (String.IsNullOrEmpty(roOpt.SizeFilterUnit))
				{
					roOpt.SizeFilterUnit = "B";
				} else
				{
					// The letter keeps the case it had in the input, so "2g" gives "giB".
					roOpt.SizeFilterUnit += "iB";
				}
			}

			return roOpt;
		}
	}

	public class CLtfsObjectLogger : CLogger
	{
		public CLtfsObjectLogger()
			: base()
		{
		}

		public CLtfsObjectLogger(EMessageLevel eLogLevel)
			: base(eLogLevel)
		{
		}

		/// <summary>
		/// Always succeeds, giving a fixed key and value name.
		/// </summary>
		public override bool GetComponentUniqueRegistryName(out string strKeyName, out string strValueName)
		{
			bool bResult = true;

			strKeyName	= "HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\services\\LtfsMgr\\Log";
			strValueName = "LogObject10";

			return bResult;
		}
	}
}
