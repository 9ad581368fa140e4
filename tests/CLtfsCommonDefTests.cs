/*
 * Checks how the format option wrapper builds its summary string and converts to the service
 * request type, including how a size filter splits into a number and a unit. Also checks that a
 * rollback point takes the service's values, and that the object logger takes its level from a
 * registry value or from its constructor. The logger tests write to the local machine registry, so
 * they need rights to do so, and they remove the value when they finish.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

using LtfsMgmtLib;
using LtfsMgmtLib.Base;
using LtfsMgmtLib.Requests;

namespace LtfsApi10.Tests
{
	public class CLtfsFormatOptionTests
	{
		[Fact]
		public void ToStringGivesSummary()
		{
			CLtfsFormatOption roOpt = new CLtfsFormatOption();
			roOpt.TapeSerialNumber = "TAPE01";
			roOpt.SizeFilter = "20GB";
			roOpt.EjectAfterFormat = true;

			// Unset strings show as empty, names sit in single quotes, the filters are unquoted
			// and booleans print as True or False.
			Assert.Equal("TSN='TAPE01',TVN='',SF=20GB,NF=,EAF=True,PPU=False,NC=False", roOpt.ToString());
		}

		[Fact]
		public void ToInternalOptionCopiesEveryField()
		{
			CFormatOptions roOpt = CLtfsFormatOption.ToInternalOption(new CLtfsFormatOption {
				TapeSerialNumber = "TAPE01", TapeVolumeName = "Vol", SizeFilter = "64MB", NameFilter = "*.mov",
				EjectAfterFormat = true, PreventPolicyUpdate = true, DisableCompression = true });

			// A size filter of 64MB comes out as the number 64 and the binary unit MiB.
			Assert.Equal(new object[] { "TAPE01", "Vol", "64", "MiB", "*.mov", true, true, true },
				new object[] { roOpt.TapeSerialNumber, roOpt.TapeVolumeName, roOpt.SizeFilter, roOpt.SizeFilterUnit,
					roOpt.NameFilter, roOpt.EjectAfterFormat, roOpt.PreventPolicyUpdate, roOpt.DisableCompression });
		}

		/// <summary>
		/// A bare number gets unit B, a trailing letter keeps its case and gains iB, and a decimal
		/// or empty filter passes through whole with no unit.
		/// </summary>
		[Theory]
		[InlineData("512", "512", "B")]
		[InlineData("20gb", "20", "giB")]
		[InlineData("7K", "7", "KiB")]
		[InlineData("1.5G", "1.5G", null)]
		[InlineData("", "", null)]
		public void ToInternalOptionSplitsSizeFilter(string strFilter, string strSize, string strUnit)
		{
			CFormatOptions roOpt = CLtfsFormatOption.ToInternalOption(new CLtfsFormatOption { SizeFilter = strFilter });

			Assert.Equal(strSize, roOpt.SizeFilter);
			Assert.Equal(strUnit, roOpt.SizeFilterUnit);
		}

		[Fact]
		public void RollbackPointTakesServiceValues()
		{
			CLtfsRollbackPoint roPoint = new CLtfsRollbackPoint(new CRollbackPoint { Generation = 5, DateTime = "2026-12-14 09:00" });

			Assert.Equal(5, roPoint.Generation);
			Assert.Equal("2026-12-14 09:00", roPoint.DateTime);
		}
	}

	public class CLtfsObjectLoggerTests
	{
		/// <summary>
		/// Null deletes the value, and the test expects only Error messages in that case.
		/// </summary>
		static void SetLogValue(int? nValue)
		{
			using (RegistryKey roKey = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\services\LtfsMgr\Log"))
			{
				if (nValue.HasValue)
					roKey.SetValue("LogObject10", nValue.Value, RegistryValueKind.DWord);
				else
					roKey.DeleteValue("LogObject10", false);
			}
		}

		// Writes one message at each level and returns the lines that reach the trace.
		static string[] WriteEachLevel(CLtfsObjectLogger roLogger)
		{
			StringWriter swOut = new StringWriter();
			TextWriterTraceListener roListener = new TextWriterTraceListener(swOut);
			Trace.Listeners.Add(roListener);
			try
			{
				// Levels run from Error to Debug, so the lines that come out show the logger's
				// threshold.
				foreach (EMessageLevel eLevel in Enum.GetValues(typeof(EMessageLevel)))
					roLogger.Write(eLevel, "msg");
			}
			finally
			{
				Trace.Listeners.Remove(roListener);
			}
			// Trace writes each entry as category, colon, message, which is the form the tests
			// compare.
			return swOut.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// Value 1 maps to Warning, so Error and Warning pass.
		/// </summary>
		[Theory]
		[InlineData(1, new[] { "Error: msg", "Warning: msg" })]
		[InlineData(null, new[] { "Error: msg" })]
		public void LevelComesFromRegistry(int? nValue, string[] astrExpected)
		{
			SetLogValue(nValue);
			try
			{
				Assert.Equal(astrExpected, WriteEachLevel(new CLtfsObjectLogger()));
			}
			finally
			{
				// Removing the value keeps later tests from taking on this level.
				SetLogValue(null);
			}
		}

		[Fact]
		public void LevelGivenFiltersMessages()
		{
			// At Information only Debug is dropped, because messages at or below the logger's
			// level are written.
			Assert.Equal(new[] { "Error: msg", "Warning: msg", "Information: msg" },
				WriteEachLevel(new CLtfsObjectLogger(EMessageLevel.Information)));
		}
	}
}
