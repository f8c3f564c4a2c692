/*
 * Resolves metadata tokens to runtime type and field handles through the handle of this assembly's
 * first module, which is cached in a static field when the type initializes.
 */
using System;

namespace TokenSupport
{
	internal class MetadataTokenResolver
	{
		/// <summary>
		/// Index 0 is always present, because every loaded assembly has at least its manifest
		/// module.
		/// </summary>
		internal static System.ModuleHandle moduleHandle = typeof(MetadataTokenResolver).Assembly.GetModules()[0].ModuleHandle;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token) => moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.RuntimeFieldHandle ResolveFieldHandle(int token) => moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
	}
}
