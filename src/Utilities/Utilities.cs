/*
 * Gathers static helpers for the per-user application folder, file and folder creation, a
 * connectivity probe and runtime detection. Its static constructor creates the application folder
 * before any member first runs.
 */
using System;
using System.IO;
using AltaRio.Core.Logger;

namespace AltaRio.Core.Utilities
{
    public static class Utilities
    {
        static Utilities()
        {
            EnsureDirectoryExists(AppDirectory());
        }

        /// <summary>
        /// Counts as online when the host name resolves through DNS; any exception, such as a
        /// lookup failure, gives false.
        /// </summary>
        public static bool IsOnline()
        {
            try
            {
                System.Net.Dns.GetHostEntry("authenticate.altario.example");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string AppDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AltaRio");
        }

        #region File and Directory

        internal static void EnsureDirectoryExists(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Writes text only to a missing file and never overwrites one that exists; a null or empty
        /// path throws.
        /// </summary>
        internal static void EnsureFileExists(string path, string text)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            if (!File.Exists(path))
            {
                File.WriteAllText(path, text);
            }
        }

        #endregion File and Directory
        
        /// <summary>
        /// Counts as Mono when either of the two Mono types can be resolved.
        /// </summary>
        public static bool IsMonoRuntime()
        {
            return Type.GetType("Mono.Runtime") != null || Type.GetType("System.MonoType") != null;
        }

        public static string ApplicationFolder()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
