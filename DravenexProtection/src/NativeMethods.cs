/*
 * Declares the Win32 call used to read a value from a section of an INI file.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Dravenex.Protection
{
	static class NativeMethods
	{
		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
	}
}
