/*
 * Two interface language choices: lang_Ch is 0 and Lang_En is 1.
 */
namespace LC79_L89Program
{
    public enum LangageType
    {
        lang_Ch,
        Lang_En
    }
}
