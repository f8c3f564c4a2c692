/*
 * A value type that bundles firmware image settings; default(ImageOptions) sets every field to
 * zero.
 */
namespace LC79_L89Program
{
    public struct ImageOptions
    {
        internal byte eraseNVM;
        internal byte eraseLTO;
        internal byte dump;
        internal byte baudRate;
        internal int firmwareSize;
        internal uint firmwareCRC;
        internal int nvmAddressOffset;
        internal int nvmSize;
    }
}
