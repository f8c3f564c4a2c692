/*
 * Provides a non-inlined Initialize method with an empty body, so calling it has no effect.
 */
using TokenSupport;

namespace InitSupport
{
	internal class ModuleInitializer
	{
		static bool initialized;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}
	}
}
