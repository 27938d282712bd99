/*
 * Distinguishes three kinds of exception handler: catch, finally and fault.
 */
namespace ILRuntime.CLR.Method
{
    internal enum ExceptionHandlerType
    {
        Catch,
        Finally,
        Fault
    }
}
