using System.Diagnostics;

using LtfsApi10;
using LtfsMgmtLib.Base;

// A caller of LtfsApi10: builds a format option set and logs it through the object logger.
class Program
{
	static void Main()
	{
		Trace.Listeners.Add(new ConsoleTraceListener());

		CLtfsFormatOption roOpt = new CLtfsFormatOption();
		roOpt.TapeSerialNumber	= "TAPE01";
		roOpt.TapeVolumeName	= "Archive";
		roOpt.SizeFilter		= "20GB";

		CLtfsObjectLogger roLogger = new CLtfsObjectLogger();
		roLogger.Write(EMessageLevel.Error, roOpt.ToString());
		roLogger.Write(EMessageLevel.Information, "shown when LogObject10 is 2 or more");
	}
}
