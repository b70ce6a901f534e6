using System;
using System.IO;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace AltaRio.Core.Tests
{
    /// <summary>
    /// The library keeps its files in Utilities.AppDirectory() (LocalApplicationData/AltaRio, under
    /// Mono $XDG_DATA_HOME/AltaRio). Before any test runs, that folder is moved to a new temporary one.
    /// </summary>
    internal static class AppFolder
    {
        public static string Root { get; private set; }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void MoveToTemp()
        {
            Root = Path.Combine(Path.GetTempPath(), "altario-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
            Environment.SetEnvironmentVariable("LOCALAPPDATA", Root);
        }
    }
}
