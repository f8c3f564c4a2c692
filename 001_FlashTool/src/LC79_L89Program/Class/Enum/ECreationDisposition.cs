/*
 * Values match the Win32 CreateFile creation-disposition constants, numbered one through five.
 */
namespace LC79_L89Program
{
    public enum ECreationDisposition : uint
    {
        New = 1,
        CreateAlways = 2,
        OpenExisting = 3,
        OpenAlways = 4,
        TruncateExisting = 5
    }
}
