using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace DelegateProxy
{
    class DelegateFieldBinder
    {
        internal static Module manifestModule;
        [MethodImpl(MethodImplOptions.NoInlining)]
		static DelegateFieldBinder()
		{
			manifestModule = typeof(DelegateFieldBinder).Assembly.ManifestModule;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void BindDelegateFields(int typemdt)
        {
            Type delegateType = manifestModule.ResolveType(0x02000000 + typemdt);
            FieldInfo[] fields = delegateType.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                MethodInfo method = (MethodInfo)manifestModule.ResolveMethod(fields[i].MetadataToken + 0x06000000);
                fields[i].SetValue(null, Delegate.CreateDelegate(delegateType, method));
            }
        }
        internal delegate void ObjectAction(object o);
    }
}
