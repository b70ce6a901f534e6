/*
 * Turns assembly identity text into a short name or a public key token, and reads a stream through
 * a paired-call path that has a fallback. ConnectionQueue fills its static fields once in its
 * static constructor. TestReference(Stream) runs the read between two calls on the shared
 * dataPosition object, and TestReference(long, Stream) retries without those calls if that read
 * throws. DirectoryManager, AssistantScope and ComponentStream each store the executing assembly's
 * first module handle, but only when a type handle resolves to a non-null Type.
 */
using System;
using System.IO;
using System.Reflection;

namespace AltaRio.Core
{
    internal partial class ConnectionQueue
    {
        /// <summary>
        /// Shared object handed to the calls made before and after each read in
        /// TestReference(Stream); set once from ImageLoader in the static constructor.
        /// </summary>
        static readonly object dataPosition;
        /// <summary>
        /// Fixed to the Int32 extremes by the static constructor; being static readonly, nothing
        /// else can change them.
        /// </summary>
        static readonly int maxValue;
        static readonly int category;

        static readonly System.IO.MemoryStream firstStream;
        static readonly System.IO.MemoryStream secondStream;
        static readonly byte marker;

        static ConnectionQueue()
        {
            firstStream = ControlStackResourceToken.dataPosition;
            secondStream = ControlStackResourceToken.dataPosition;
            maxValue = Int32.MaxValue;
            category = Int32.MinValue;
            firstStream = DriveLoaderResourceToken.TestReference(0);
            secondStream = DriveLoaderResourceToken.TestReference(0);
            dataPosition = ImageLoader.TestReference();
        }

        public ConnectionQueue()
        {
        }

        static string TestReference(Assembly dataPosition)
        {
            var windowHandle = LineStackResourceToken.TestReference(dataPosition);
            var categoryIndex = StubDictionary.TestReference(windowHandle, ',');
            if (categoryIndex >= 0) windowHandle = MemoryConverter.TestReference(windowHandle, 0, categoryIndex);
            return windowHandle;
        }

        /// <summary>
        /// A missing or "null" token returns FileInfoResourceToken.dataPosition, while any
        /// exception returns null, so callers get two different non-token results.
        /// </summary>
        static byte[] ReadPublicKeyToken(Assembly dataPosition)
        {
            try
            {
                var windowHandle = LineStackResourceToken.TestReference(dataPosition);
                // The exact-case marker is tried first, then the all-lowercase one; other casings
                // are not found.
                var generatorToken = TreeNodeDesignerStoreDictionary.TestReference(windowHandle, "PublicKeyToken=");
                if (generatorToken < 0)
                {
                    generatorToken = TreeNodeDesignerStoreDictionary.TestReference(windowHandle, "publickeytoken=");
                }
                if (generatorToken < 0)
                {
                    return FileInfoResourceToken.dataPosition;
                }
                // 15 is the length of "PublicKeyToken=", so a marker found at 40 puts the value at
                // 55.
                generatorToken = generatorToken + 15;
                // A value starting with n or N is read as "null", meaning the assembly has no
                // token.
                if (ToolbarContext.TestReference(windowHandle, generatorToken) == 'n' || ToolbarContext.TestReference(windowHandle, generatorToken) == 'N')
                {
                    return FileInfoResourceToken.dataPosition;
                }
                // A token is 8 bytes written as two hex digits each, hence 16 characters such as
                // "0123456789abcdef".
                var firstId = MemoryConverter.TestReference(windowHandle, generatorToken, 16);
                var lastValues = ActionConverterResourceToken.TestReference(firstId, System.Globalization.NumberStyles.HexNumber);
                var childMessage = TemplateDictionaryResourceToken.TestReference(lastValues);
                ConfigStackStoreDictionary.TestReference(childMessage);
                return childMessage;
            }
            catch { return null; }
        }

        /// <summary>
        /// The call in finally runs even when the read throws, so the two calls on the shared
        /// object stay paired. The (object) cast makes overload resolution pick the (long, object)
        /// form instead of the (long, Stream) form below.
        /// </summary>
        internal static byte[] TestReference(Stream dataPosition)
        {
            var windowHandle = ConnectionQueue.dataPosition;
            XmlFileTypeResourceToken.TestReference(windowHandle);
            try { return TestReference(97L, (object)dataPosition); }
            finally { TextFileProvider.TestReference(windowHandle); }
        }

        /// <summary>
        /// Entry used with 97L by ProjectTable and DomainTable. If the paired-call path throws, the
        /// same stream goes straight to the (long, object) overload without the surrounding calls.
        /// </summary>
        internal static byte[] TestReference(long dataPosition, Stream category)
        {
            try { return TestReference(category); }
            catch { return TestReference(97L, (object)category); }
        }
    }

    internal class DirectoryManager
    {
        readonly static int dataPosition;
        readonly static int category;
        readonly static int generatorToken;
        readonly static int firstId;
        readonly static int lastValues;
        readonly static int childMessage;
        readonly static int timerMap;
        readonly static int uriLength;
        readonly static int colorCollection;
        readonly static int currentSession;
        readonly static int variableHandle;
        readonly static int firstManager;
        readonly static int windowInstance;
        readonly static int nodeLength;
        readonly static int dataToken;
        readonly static int parentUri;
        readonly static int keywordsHandle;
        readonly static int captionInstance;
        readonly static int lockToken;
        readonly static int outputToken;
        readonly static int uriCount;
        readonly static int lastVariable;

        readonly static ModuleHandle moduleHandle;

        /// <summary>
        /// moduleHandle is set only when GetTypeFromHandle returns a non-null Type; otherwise it
        /// keeps its default value.
        /// </summary>
        static DirectoryManager()
        {
            if (Type.GetTypeFromHandle(ConfigTreeResourceToken.TestReference()) != null) { moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; }
        }

        public DirectoryManager()
        {
        }

        /// <summary>
        /// Reading this always gives 1.
        /// </summary>
        int TestReference
        {
            get { return 1; }
        }
    }

    internal class AssistantScope
    {
        readonly static int dataPosition;
        readonly static int category;
        readonly static int generatorToken;
        readonly static int firstId;
        readonly static int lastValues;
        readonly static int childMessage;
        readonly static int timerMap;
        readonly static int uriLength;
        readonly static int colorCollection;
        readonly static int currentSession;
        readonly static int variableHandle;
        readonly static int firstManager;
        readonly static int windowInstance;
        readonly static int nodeLength;
        readonly static int dataToken;
        readonly static int parentUri;
        readonly static int keywordsHandle;
        readonly static int captionInstance;
        readonly static int lockToken;
        readonly static int outputToken;
        readonly static int uriCount;
        readonly static int lastVariable;

        readonly static ModuleHandle moduleHandle;

        /// <summary>
        /// Same check as in DirectoryManager: the handle is stored only for a non-null Type.
        /// </summary>
        static AssistantScope()
        {
            if (Type.GetTypeFromHandle(ConfigTreeResourceToken.TestReference()) != null) { moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; }
        }

        public AssistantScope()
        {
        }
    }

    internal class ComponentStream
    {
        readonly static int dataPosition;
        readonly static int category;
        readonly static int generatorToken;
        readonly static int firstId;
        readonly static int lastValues;
        readonly static int childMessage;
        readonly static int timerMap;
        readonly static int uriLength;
        readonly static int colorCollection;
        readonly static int currentSession;
        readonly static int variableHandle;
        readonly static int firstManager;
        readonly static int windowInstance;
        readonly static int nodeLength;
        readonly static int dataToken;
        readonly static int parentUri;
        readonly static int keywordsHandle;
        readonly static int captionInstance;
        readonly static int lockToken;
        readonly static int outputToken;
        readonly static int uriCount;
        readonly static int lastVariable;

        readonly static ModuleHandle moduleHandle;

        static ComponentStream()
        {
            Type typeFromHandle = Type.GetTypeFromHandle(ConfigTreeResourceToken.TestReference());
            if (typeFromHandle != null) { moduleHandle = Assembly.GetExecutingAssembly().GetModules()[0].ModuleHandle; }
        }

        public ComponentStream()
        {
        }
    }
}
