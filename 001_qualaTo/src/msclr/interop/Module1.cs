using System;
using System.Runtime.InteropServices;

namespace msclr.interop
{
	internal static class Module1
	{
		// frees a native buffer allocated from the global heap
		public static unsafe void aan(sbyte* p)
		{
			Marshal.FreeHGlobal((IntPtr)p);
		}
	}
}
