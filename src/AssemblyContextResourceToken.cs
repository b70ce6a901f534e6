/*
 * Returns the handle of the open generic Nullable<> definition, not a constructed form.
 */
namespace AltaRio.Core
{
    internal sealed class AssemblyContextResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(System.Nullable<>).TypeHandle;
        }
    }
}
