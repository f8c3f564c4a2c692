namespace CALMEVIK.Properties {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CALMEVIK.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆盖当前线程的 CurrentUICulture 属性，对
        ///   使用此强类型资源类的所有资源查找执行重写。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Globalization.CultureInfo GetCulture() {
            return resourceCulture;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static void SetCulture(object value) {
            resourceCulture = (global::System.Globalization.CultureInfo)value;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetConnectBitmap() {
            object obj = ResourceManager.GetObject(GetString(11554), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap File {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(GetString(9590), resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetOpenBitmap() {
            object obj = ResourceManager.GetObject(GetString(11580), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetStopBitmap() {
            object obj = ResourceManager.GetObject(GetString(11594), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap Port {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(GetString(4490), resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetSettingBitmap() {
            object obj = ResourceManager.GetObject(GetString(11608), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetDisconnectBitmap() {
            object obj = ResourceManager.GetObject(GetString(11626), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetSignalBitmap() {
            object obj = ResourceManager.GetObject(GetString(11652), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        internal static global::System.Drawing.Bitmap Start {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(GetString(6552), resourceCulture);
                return (global::System.Drawing.Bitmap)obj;
            }
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetHelpBitmap() {
            object obj = ResourceManager.GetObject(GetString(11668), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        /// <summary>
        ///   查找类型为 System.Drawing.Bitmap 的本地化资源。
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        internal static global::System.Drawing.Bitmap GetAboutBitmap() {
            object obj = ResourceManager.GetObject(GetString(11680), resourceCulture);
            return (global::System.Drawing.Bitmap)obj;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int id) {
            return global::ResourceHost.ResourceLookup.GetString(id);
        }
    }
}
