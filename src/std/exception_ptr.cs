/*
 * 16-byte native struct whose static helpers forward copying and destruction to Module1. Copying
 * is skipped when the destination pointer is null, while destruction forwards whatever pointer it
 * receives.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	[NativeCppClass]
	internal struct exception_ptr
	{
		[SpecialName]
		public unsafe static void _ExceptionPtrCopy(exception_ptr* destination, exception_ptr* source)
		{
			if (destination != null)
			{
				global::Module1.__ExceptionPtrCopy(destination, source);
			}
		}

		[SpecialName]
		public unsafe static void _ExceptionPtrDestroy(exception_ptr* target)
		{
			global::Module1.__ExceptionPtrDestroy(target);
		}

		private long _iPtr;
	}
}
