/*
 * Declares a callback type that takes one object argument and returns nothing.
 */
namespace LC79_L89Program
{
    public delegate void ParameterizedThreadStart(object obj);
}
