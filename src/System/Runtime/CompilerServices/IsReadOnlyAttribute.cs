namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Reserved for use by compiler for tracking metadata.
    /// This attribute should not be used by end users.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct,
        Inherited = false)]
    internal sealed class IsReadOnlyAttribute : Attribute
    {

    }
}
