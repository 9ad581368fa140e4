/*
 * Declares the tape format settings a caller can set: tape identifiers, size and name filters, and
 * the eject, policy-update and compression switches.
 */
using System.Runtime.InteropServices;

namespace LtfsApi10
{
	[Guid("FC8B0453-5451-400F-8095-2AED399AE3B1")]
	public interface ILtfsFormatOption
	{
		string	TapeSerialNumber	{ get; set; }
		string	TapeVolumeName		{ get; set; }
		string	SizeFilter			{ get; set; }
		string	NameFilter			{ get; set; }
		bool	EjectAfterFormat	{ get; set; }
		bool	PreventPolicyUpdate	{ get; set; }
		bool	DisableCompression	{ get; set; }
	}
}
