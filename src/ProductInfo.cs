/*
 * Registers two ResolveEventHandler callbacks and serves an embedded assembly and a table of
 * decoded values. The TestReference handler answers only requests whose name matches a name
 * derived from the executing assembly, decoding a stream through ConnectionQueue. DomainTable
 * decodes one manifest resource into a byte array once, then reads numbers and length-prefixed
 * blocks from it by byte offset.
 */
using System;
using System.Reflection;

namespace AltaRio.Core
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string value)
        {
        }
    }

    internal partial class ProjectTable
    {
        static readonly Assembly dataPosition;

        static ProjectTable()
        {
            ReferenceEditorResourceToken.TestReference(OutlineConverterStoreDictionary.TestReference(),
                                                                             new ResolveEventHandler(TestEditor));

            IconSiteResourceToken.TestReference(OutlineConverterStoreDictionary.TestReference(), new ResolveEventHandler(TestReference));

            var executingAssembly = OptionsStoreDictionary.TestReference();
            var windowHandle = TestReference(executingAssembly);
            dataPosition = OutlineSetResourceToken.TestReference(windowHandle);
        }

        public ProjectTable()
        {
        }

        internal static void TestReference()
        {
        }

        /// <summary>
        /// Returning null leaves the request unresolved for other handlers; on a match the stream
        /// is decoded through the same 97L entry that DomainTable uses.
        /// </summary>
        static Assembly TestReference(object dataPosition, ResolveEventArgs bounds)
        {
            var executingAssembly = OptionsStoreDictionary.TestReference();
            var windowHandle = TestReference(executingAssembly);

            if (ActionSet.TestReference(QueueServiceResourceToken.TestReference(bounds), windowHandle))
            {
                var stream = FunctionSerializerStoreDictionary.TestReference(executingAssembly, windowHandle);
                var rawAssembly = ConnectionQueue.TestReference(97L, stream);
                return QueueTypeResourceToken.TestReference(rawAssembly);
            }

            return null;
        }

        static string TestReference(Assembly dataPosition)
        {
            var windowHandle = LineStackResourceToken.TestReference(dataPosition);

            var bounds = StubDictionary.TestReference(windowHandle, ',');
            if (bounds >= 0)
            {
                windowHandle = MemoryConverter.TestReference(windowHandle, 0, bounds);
            }

            return IconSerializerStoreDictionary.TestReference(windowHandle, (object)'&', (object)'&');
        }
    }

    internal class DomainTable
    {
        /// <summary>
        /// Decoded once by the static constructor; every reader indexes into it by byte offset, and
        /// reading past its end throws.
        /// </summary>
        internal static readonly byte[] dataPosition;

        internal readonly int reserved;
        internal readonly int category;

        static DomainTable()
        {
            if (dataPosition == null)
            {
                var literal = "VXJsUHJvZmlsZXIuQ29yZSU=";
                var bytes = Convert.FromBase64String(literal);
                literal = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                // If no resource has this name, GetManifestResourceStream returns null, and that
                // null is what gets decoded.
                var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(literal);
                dataPosition = ConnectionQueue.TestReference(97L, stream);
            }
        }

        public DomainTable()
        {
        }

        /// <summary>
        /// BitConverter uses the machine's byte order, so on little-endian hardware the bytes 01 00
        /// 00 00 read as 1.
        /// </summary>
        internal static int TestReference(int dataPosition)
        {
            return BitConverter.ToInt32(DomainTable.dataPosition, dataPosition);
        }

        internal static long ReadInt64(int dataPosition)
        {
            return BitConverter.ToInt64(DomainTable.dataPosition, dataPosition);
        }

        internal static float ReadSingle(int dataPosition)
        {
            return BitConverter.ToSingle(DomainTable.dataPosition, dataPosition);
        }

        internal static double ReadDouble(int dataPosition)
        {
            return BitConverter.ToDouble(DomainTable.dataPosition, dataPosition);
        }

        /// <summary>
        /// The length prefix is 1, 2 or 4 bytes, big-endian, and its top bits select which. For
        /// example, 0x81 0x02 gives (0x01 &lt;&lt; 8) | 0x02 = 258, so 258 bytes are copied from
        /// category + 2 to index 0 of the target, which must be a primitive-typed array.
        /// </summary>
        internal static void TestReference(Array dataPosition, int category)
        {
            int num;
            if ((DomainTable.dataPosition[category] & 128) == 0)
            {
                // 0b0_______
                num = DomainTable.dataPosition[category];
                category++;
            }
            else if ((DomainTable.dataPosition[category] & 64) == 0)
            {
                // 0b10______
                num = ((DomainTable.dataPosition[category] & ~128) << 8);
                num |= (DomainTable.dataPosition[category + 1]);
                category += 2;
            }
            else
            {
                // 0b11______
                num = ((DomainTable.dataPosition[category] & ~192) << 24);
                num |= (DomainTable.dataPosition[category + 1] << 16);
                num |= (DomainTable.dataPosition[category + 2] << 8);
                num |= DomainTable.dataPosition[category + 3];
                category += 4;
            }

            // Only a zero length can reach here, because the masks keep num non-negative; the
            // target is left untouched.
            if (num < 1)
            {
                return;
            }

            // category has already moved past the prefix; being a value parameter, the caller's
            // offset is unchanged.
            Buffer.BlockCopy(DomainTable.dataPosition, category, dataPosition, 0, num);
        }

    }
}
