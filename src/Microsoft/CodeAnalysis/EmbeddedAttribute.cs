namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates code has been embedded using Microsoft.CodeAnalysis.Embedded.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Class |
                    global::System.AttributeTargets.Struct |
                    global::System.AttributeTargets.Enum |
                    global::System.AttributeTargets.Constructor |
                    global::System.AttributeTargets.Method |
                    global::System.AttributeTargets.Property |
                    global::System.AttributeTargets.Field |
                    global::System.AttributeTargets.Event |
                    global::System.AttributeTargets.Interface |
                    global::System.AttributeTargets.Delegate)]
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
    }
}
