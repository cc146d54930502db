/*
 * Declares the dispatch-only COM interface a desktop caller uses to set the builder's folders,
 * form size and modes before calling CreateOBRENEX; every member has a fixed dispatch id.
 */
using System.Runtime.InteropServices;

namespace MIRAFEN.OBRENEX
{
	// Interface definition.
	[Guid("FD6B0AF0-7EF8-4015-BB60-607CCABB0959")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IBTBuilder
	{
		[DispId(1)]
		string AppFileName { get; set; }
		[DispId(2)]
		int BTFormHeight { get; set; }
		[DispId(3)]
		int BTFormWidth { get; set; }
		[DispId(4)]
		string ObrenexFolder { get; set; }
		[DispId(5)]
		string DataFileName { get; set; }
		[DispId(6)]
		string DownloadPath { get; set; }
		[DispId(7)]
		string MirafenPath { get; set; }
		/// <summary>
		/// Get-only: callers read the written import project's name after CreateOBRENEX.
		/// </summary>
		[DispId(8)]
		string ImportFileName { get; }
		[DispId(9)]
		string ResourceTableName { get; set; }
		[DispId(10)]
		bool CreateOBRENEX(string connTemplate, string appList, int deviceCode, string projectName);
		[DispId(11)]
		bool DemoMode { get; set; }
		[DispId(12)]
		string SysName { get; set; }
		[DispId(13)]
		string SysPath { get; set; }
	}
}
