/*
 * Declares a flat set of internal sealed classes that hold no instance state and do not call one
 * another, so no call order is required. The first group each carries one static TestReference
 * helper that does a single small job: it returns the RuntimeTypeHandle of a fixed type, casts an
 * object argument to a fixed type, allocates an array of the requested length, or resets a ref
 * argument. Other classes in that group pair an empty private method with a mutable static field
 * named dataPosition. The remaining classes each hold a static readonly field of their own type,
 * and a few hold a second one named category. These have no initializer and no static constructor,
 * so each reads as null. The only shared state is these static fields, which live once per
 * application domain and are not synchronized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Net;
using System.Xml;
using Google.Apis.Auth.OAuth2;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;
using AltaRio.Apis.Core.Entities;
using AltaRio.Core.Google;
using AltaRio.Core.LinkAnaylzer;
using AltaRio.Core.Licensing;
using AltaRio.Core.Lookups;
using AltaRio.Core.PageSpeed;
using AltaRio.Core.Scrapers;
using AltaRio.Core.ThirdPartyMetrics;
using AltaRio.Core.ThirdPartyMetrics.MozApi;

namespace AltaRio.Core
{

    internal sealed class ProjectConverterResourceToken
    {
        /// <summary>
        /// Returns the handle of XmlLicenseValidator. A caller turns it back into a Type with
        /// Type.GetTypeFromHandle. Two calls give equal handles, because a loaded type has a single
        /// handle.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(XmlLicenseValidator).TypeHandle;
        }
    }

    internal sealed class ProjectDesignerResourceToken
    {
        /// <summary>
        /// Downcasts the argument directly. An XmlNode or any subclass, such as XmlElement or
        /// XmlAttribute, comes back unchanged, and null comes back as null. Any other object throws
        /// InvalidCastException, so a caller unsure of the type should test with is before calling.
        /// </summary>
        internal static XmlNode TestReference(object dataPosition)
        {
            return (XmlNode)dataPosition;
        }
    }

    internal sealed class ProjectListResourceToken
    {
        /// <summary>
        /// Allocates a zero-filled byte array of the requested length. For example,
        /// TestReference(4) yields {0, 0, 0, 0}, and 0 yields an empty array rather than null. A
        /// negative length throws OverflowException at run time, and a very large one can throw
        /// OutOfMemoryException.
        /// </summary>
        internal static byte[] TestReference(int dataPosition)
        {
            return new byte[dataPosition];
        }
    }

    internal sealed class ProjectOptionsResourceToken
    {
        /// <summary>
        /// Mutable static array of PuppeteerSharp navigation conditions, shared by every thread
        /// with no locking. It starts as null until assembly code assigns it, so a reader should
        /// copy the reference once and test it before indexing.
        /// </summary>
        internal static WaitUntilNavigation[] dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class QueueAttributeResourceToken
    {
        /// <summary>
        /// Gives the handle for UClassifyClient. The handle is a small struct and can be stored or
        /// compared with == without materialising the Type object.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(UClassifyClient).TypeHandle;
        }
    }

    internal sealed class QueueQueueResourceToken
    {
        /// <summary>
        /// Creates an array of Stream slots that all start as null. For example, TestReference(2)
        /// returns {null, null}. The array only holds references: whoever places streams in it
        /// stays responsible for disposing them, since dropping the array disposes nothing.
        /// </summary>
        internal static Stream[] TestReference(int dataPosition)
        {
            return new Stream[dataPosition];
        }
    }

    internal sealed class ReferenceLoaderResourceToken
    {
        /// <summary>
        /// Static dictionary reference that starts as null. Dictionary allows concurrent readers
        /// but needs external locking once any thread writes, so writes through this shared field
        /// must be coordinated.
        /// </summary>
        internal static Dictionary<string, GaResult> dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class ReferenceTableResourceToken
    {
        /// <summary>
        /// Returns an array whose elements are 0m. For example, TestReference(3) gives {0m, 0m,
        /// 0m}, and a negative count throws OverflowException just as with the other array helpers
        /// here.
        /// </summary>
        internal static decimal[] TestReference(int dataPosition)
        {
            return new decimal[dataPosition];
        }
    }

    internal sealed class RegistrySiteResourceToken
    {
        /// <summary>
        /// Handle for PageSpeedTitles, obtained without creating an instance and without running
        /// any instance constructor.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(PageSpeedTitles).TypeHandle;
        }
    }

    internal sealed class SelectionTreeResourceToken
    {
        /// <summary>
        /// Action&lt;string&gt; binds to the generic System delegate here because lookup matches
        /// generic arity, and the local Action class takes no type arguments. The cast accepts an
        /// Action&lt;object&gt;, through the contravariant in parameter. It throws
        /// InvalidCastException for a custom delegate type with the same void(string) shape,
        /// because delegate types do not convert by signature. Null passes through as null.
        /// </summary>
        internal static Action<string> TestReference(object dataPosition)
        {
            return (Action<string>)dataPosition;
        }
    }

    internal sealed class ServerDictionaryResourceToken
    {
        /// <summary>
        /// Shared string array that begins as null. Unlike a fresh array from the string helper
        /// below, it has no slots at all until something assigns it.
        /// </summary>
        internal static string[] dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class ServerResolverResourceToken
    {
        /// <summary>
        /// Static slot for one MozscapeResponse. It is null until assigned, and a later assignment
        /// replaces the earlier value for every reader.
        /// </summary>
        internal static MozscapeResponse dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class SolutionConverterResourceToken
    {
        /// <summary>
        /// Builds a char array filled with '\0'. For example, new string(TestReference(3)) is a
        /// three-character string of NUL characters, not an empty string, so length checks will
        /// count them.
        /// </summary>
        internal static char[] TestReference(int dataPosition)
        {
            return new char[dataPosition];
        }
    }

    internal sealed class SolutionEventArgsResourceToken
    {
        /// <summary>
        /// Creates JsonConverter slots that are all null. A caller fills them before handing the
        /// array to anything that enumerates converters.
        /// </summary>
        internal static JsonConverter[] TestReference(int dataPosition)
        {
            return new JsonConverter[dataPosition];
        }
    }

    internal sealed class SolutionInvokerResourceToken
    {
        /// <summary>
        /// Holds any value as object. Assigning an int or other value type boxes it, so reading it
        /// back needs an unboxing cast to the exact type, or InvalidCastException follows.
        /// </summary>
        internal static object dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class SolutionTableResourceToken
    {
        /// <summary>
        /// Handle for AhrefsClient, resolved at compile time through typeof rather than by a string
        /// name, so renaming the type keeps this reference in step.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(AhrefsClient).TypeHandle;
        }
    }

    internal sealed class StoreProviderResourceToken
    {
        /// <summary>
        /// Static ICodeReceiver reference, null until assigned. Any code using it must check for
        /// null before invoking it.
        /// </summary>
        internal static ICodeReceiver dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class StoreQueueResourceToken
    {
        /// <summary>
        /// Returns the handle of System.Enum itself, the abstract base of all enums, not of any
        /// concrete enum. The Type recovered from it reports IsEnum as false, because IsEnum is
        /// true only for types derived from Enum.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(Enum).TypeHandle;
        }
    }

    internal sealed class StreamEditorResourceToken
    {
        /// <summary>
        /// Static BlackListClient slot with default null. It is a plain field, so reads and writes
        /// are not atomic with respect to any other field here.
        /// </summary>
        internal static BlackListClient dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class StreamListResourceToken
    {
        /// <summary>
        /// Static Url slot, initially null.
        /// </summary>
        internal static Url dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class StubConverterResourceToken
    {
        /// <summary>
        /// Overwrites the caller's variable with 0m whatever it held. For example, a variable
        /// holding 12.5m becomes 0m, and its ToString gives "0" rather than "12.5" or "0.00".
        /// Because the parameter is ref rather than out, the caller must assign the variable before
        /// the call.
        /// </summary>
        internal static void TestReference(ref decimal dataPosition)
        {
            dataPosition = 0m;
        }
    }

    internal sealed class StubEventArgsResourceToken
    {
        /// <summary>
        /// Static Type reference, null by default. It can be set from a handle returned by one of
        /// the TestReference helpers via Type.GetTypeFromHandle.
        /// </summary>
        internal static Type dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class StubQueueResourceToken
    {
        /// <summary>
        /// Shared KeywordResult slot, null until assigned.
        /// </summary>
        internal static KeywordResult dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class StubSerializerResourceToken
    {
        /// <summary>
        /// Static logger factory reference that starts as null. Code calling CreateLogger through
        /// it must first confirm it was assigned.
        /// </summary>
        internal static ILoggerFactory dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class StubTokenResourceToken
    {
        /// <summary>
        /// Handle for JsonConvert, a static class. The recovered Type reports IsAbstract and
        /// IsSealed as both true, which is how static classes appear through reflection.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(JsonConvert).TypeHandle;
        }
    }

    internal sealed class TemplateAttributeResourceToken
    {
        /// <summary>
        /// Handle for SiteTypeEnum, taken directly from typeof.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(SiteTypeEnum).TypeHandle;
        }
    }

    internal sealed class TemplateCollectionResourceToken
    {
        /// <summary>
        /// Returns string slots that are null, not empty strings. For example, string.Join(",",
        /// TestReference(3)) yields ",,", because Join treats null as empty, but calling .Length on
        /// any element throws NullReferenceException.
        /// </summary>
        internal static string[] TestReference(int dataPosition)
        {
            return new string[dataPosition];
        }
    }

    internal sealed class TemplateSetResourceToken
    {
        /// <summary>
        /// Static JArray slot with default null. Appending through it after assignment changes the
        /// one array every reader sees.
        /// </summary>
        internal static JArray dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class TextFileInfoResourceToken
    {
        /// <summary>
        /// With both System.Collections and System.Collections.Generic imported, the bare name
        /// IEnumerable resolves to the non-generic interface, because the generic one needs a type
        /// argument. The handle is therefore for System.Collections.IEnumerable.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(IEnumerable).TypeHandle;
        }
    }

    internal sealed class TextFileResolverResourceToken
    {
        /// <summary>
        /// Allocates an int array of zeros. For example, TestReference(2) gives {0, 0}, and
        /// TestReference(0) gives an empty array whose Length is 0.
        /// </summary>
        internal static int[] TestReference(int dataPosition)
        {
            return new int[dataPosition];
        }
    }

    internal sealed class ToolboxConverterResourceToken
    {
        /// <summary>
        /// Static IWebProxy reference, null until some code assigns a proxy.
        /// </summary>
        internal static IWebProxy dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class ToolboxLoaderResourceToken
    {
        /// <summary>
        /// Handle for TldExtractor, obtained without constructing it.
        /// </summary>
        internal static RuntimeTypeHandle TestReference()
        {
            return typeof(TldExtractor).TypeHandle;
        }
    }

    internal sealed class ToolboxTypeResourceToken
    {
        /// <summary>
        /// Clears the caller's nullable double. For example, a variable holding 3.5 afterwards has
        /// HasValue false, and reading .Value on it throws InvalidOperationException.
        /// GetValueOrDefault() returns 0.0 instead.
        /// </summary>
        internal static void TestReference(ref double? dataPosition)
        {
            dataPosition = null;
        }
    }

    internal sealed class TreeNodeTokenResourceToken
    {
        /// <summary>
        /// Uses as instead of a cast, so a mismatched argument gives null rather than an exception.
        /// For example, passing a FileWebResponse returns null, and so does passing null. Callers
        /// must null-check the result, since that is the only failure signal.
        /// </summary>
        internal static HttpWebResponse TestReference(object dataPosition)
        {
            return dataPosition as HttpWebResponse;
        }
    }

    internal sealed class ViewFactoryResourceToken
    {
        internal static RuntimeTypeHandle TestReference()
        {
            // typeof(bool) is System.Boolean, so this returns that struct's handle.
            return typeof(bool).TypeHandle;
        }
    }

    internal sealed class ViewQueueResourceToken
    {
        /// <summary>
        /// Direct cast to ManagementObject. A ManagementBaseObject that is not a ManagementObject,
        /// such as one received as event data, throws InvalidCastException even though the two
        /// types are related.
        /// </summary>
        internal static ManagementObject TestReference(object dataPosition)
        {
            return (ManagementObject)dataPosition;
        }
    }

    internal sealed class WindowAttributeResourceToken
    {
        internal static RuntimeTypeHandle TestReference()
        {
            // Handle for System.Convert, a static class. The handle identifies the type only and
            // cannot be used to call its methods without reflection.
            return typeof(Convert).TypeHandle;
        }
    }

    internal sealed class WindowDesignerResourceToken
    {
        internal static RuntimeTypeHandle TestReference()
        {
            // Handle for System.Object, the root of the type hierarchy, so every other handle
            // returned here names a type assignable to it.
            return typeof(object).TypeHandle;
        }
    }

    internal sealed class WindowResourceToken
    {
        /// <summary>
        /// Static XmlDocument slot, null by default. An XmlDocument assigned here is shared by all
        /// readers of the field.
        /// </summary>
        internal static XmlDocument dataPosition;

        private static void TestReference()
        {
        }
    }

    internal sealed class WindowTypeResourceToken
    {
        /// <summary>
        /// Static WhiteListClient slot, unassigned and therefore null at start.
        /// </summary>
        internal static WhiteListClient dataPosition;

        private static void TestReference()
        {
        }
    }

    /// <summary>
    /// This class is named Action inside AltaRio.Core. Inside this namespace it hides
    /// System.Action, which is why the signature at line 106 names Action&lt;string&gt; explicitly.
    /// The non-generic Action here resolves to this class, not to the delegate.
    /// </summary>
    internal sealed class Action
    {
        /// <summary>
        /// Because the class is sealed, protected internal grants no extra reach beyond internal.
        /// The field is readonly with no initializer and no static constructor, so it stays null.
        /// </summary>
        protected internal static readonly Action dataPosition;
    }

    internal sealed class ActionAttributeStoreDictionary
    {
        /// <summary>
        /// Self-typed static readonly field. It can only be set in this class's own static
        /// constructor, which does not exist, so it reads as null.
        /// </summary>
        protected internal static readonly ActionAttributeStoreDictionary dataPosition;
    }

    internal sealed class ActionCollectionStoreDictionary
    {
        internal static readonly ActionCollectionStoreDictionary dataPosition;
    }

    internal sealed class ActionContext
    {
        /// <summary>
        /// Plain internal readonly field of the class's own type, defaulting to null. The class
        /// still gets an implicit parameterless constructor, so new ActionContext() compiles inside
        /// the assembly.
        /// </summary>
        internal static readonly ActionContext dataPosition;
    }

    internal sealed class ActionContextStoreDictionary
    {
        protected internal static readonly ActionContextStoreDictionary dataPosition;
    }

    internal sealed class ActionConverterResourceToken
    {
        /// <summary>
        /// ActionConverterResourceToken has no TestReference method, unlike the earlier
        /// ResourceToken classes. Its only member is this null self-typed field.
        /// </summary>
        internal static readonly ActionConverterResourceToken dataPosition;
    }

    internal sealed class ActionConverterStoreDictionary
    {
        internal static readonly ActionConverterStoreDictionary dataPosition;
    }

    internal sealed class ActionDesigner
    {
        /// <summary>
        /// Reading ActionDesigner.dataPosition yields null, so any member access through it throws
        /// NullReferenceException.
        /// </summary>
        internal static readonly ActionDesigner dataPosition;
    }

    internal sealed class ActionDesignerStoreDictionary
    {
        protected internal static readonly ActionDesignerStoreDictionary dataPosition;
    }

    internal sealed class ActionDictionaryStoreDictionary
    {
        internal static readonly ActionDictionaryStoreDictionary dataPosition;
    }

    internal sealed class ActionEditor
    {
        internal static readonly ActionEditor dataPosition;
    }

    internal sealed class ActionEditorStoreDictionary
    {
        protected internal static readonly ActionEditorStoreDictionary dataPosition;
    }

    internal sealed class ActionEventArgs
    {
        /// <summary>
        /// Sealed class, so the protected part of protected internal has no subclass to serve. The
        /// field behaves as internal and holds null.
        /// </summary>
        protected internal static readonly ActionEventArgs dataPosition;
    }

    internal sealed class ActionEventArgsStoreDictionary
    {
        protected internal static readonly ActionEventArgsStoreDictionary dataPosition;
    }

    internal sealed class ActionFactory
    {
        protected internal static readonly ActionFactory dataPosition;
    }

    internal sealed class ActionFactoryStoreDictionary
    {
        protected internal static readonly ActionFactoryStoreDictionary dataPosition;
    }

    internal sealed class ActionHelperStoreDictionary
    {
        internal static readonly ActionHelperStoreDictionary dataPosition;
    }

    internal sealed class ActionInfo
    {
        /// <summary>
        /// ActionInfo.dataPosition is declared readonly and has no initializer, so comparing it
        /// with null gives true.
        /// </summary>
        internal static readonly ActionInfo dataPosition;
    }

    internal sealed class ActionInfoStoreDictionary
    {
        protected internal static readonly ActionInfoStoreDictionary dataPosition;
    }

    internal sealed class ActionInvokerStoreDictionary
    {
        internal static readonly ActionInvokerStoreDictionary dataPosition;
    }

    internal sealed class ActionLayoutResourceToken
    {
        /// <summary>
        /// Same name suffix as the helper classes above, but this one carries only a null readonly
        /// field of its own type.
        /// </summary>
        protected internal static readonly ActionLayoutResourceToken dataPosition;
    }

    internal sealed class ActionLayoutStoreDictionary
    {
        protected internal static readonly ActionLayoutStoreDictionary dataPosition;
    }

    internal sealed class ActionListStoreDictionary
    {
        internal static readonly ActionListStoreDictionary dataPosition;
    }

    internal sealed class ActionLoader
    {
        internal static readonly ActionLoader dataPosition;
    }

    internal sealed class ActionLoaderStoreDictionary
    {
        protected internal static readonly ActionLoaderStoreDictionary dataPosition;
    }

    internal sealed class ActionManagerStoreDictionary
    {
        protected internal static readonly ActionManagerStoreDictionary dataPosition;
    }

    internal sealed class ActionOptionsResourceToken
    {
        protected internal static readonly ActionOptionsResourceToken dataPosition;
    }

    internal sealed class ActionOptionsStoreDictionary
    {
        internal static readonly ActionOptionsStoreDictionary dataPosition;
    }

    internal sealed class ActionProvider
    {
        /// <summary>
        /// The field's type is the enclosing class, yet no instance of ActionProvider is created
        /// here, so the field remains null.
        /// </summary>
        internal static readonly ActionProvider dataPosition;
    }

    internal sealed class ActionProviderStoreDictionary
    {
        internal static readonly ActionProviderStoreDictionary dataPosition;
    }

    internal sealed class ActionQueueStoreDictionary
    {
        protected internal static readonly ActionQueueStoreDictionary dataPosition;
    }

    internal sealed class ActionResolverStoreDictionary
    {
        internal static readonly ActionResolverStoreDictionary dataPosition;
    }

    internal sealed class ActionScopeStoreDictionary
    {
        protected internal static readonly ActionScopeStoreDictionary dataPosition;
    }

    internal sealed class ActionSerializerStoreDictionary
    {
        internal static readonly ActionSerializerStoreDictionary dataPosition;
    }

    internal sealed class ActionServiceStoreDictionary
    {
        internal static readonly ActionServiceStoreDictionary dataPosition;
    }

    internal sealed class ActionSet
    {
        /// <summary>
        /// ActionSet is sealed and unrelated to ActionSetStoreDictionary. Neither converts to the
        /// other, even though the names overlap.
        /// </summary>
        protected internal static readonly ActionSet dataPosition;
    }

    internal sealed class ActionSetStoreDictionary
    {
        internal static readonly ActionSetStoreDictionary dataPosition;
    }

    internal sealed class ActionSettings
    {
        internal static readonly ActionSettings dataPosition;
    }

    internal sealed class ActionSettingsStoreDictionary
    {
        internal static readonly ActionSettingsStoreDictionary dataPosition;
    }

    internal sealed class ActionSiteStoreDictionary
    {
        protected internal static readonly ActionSiteStoreDictionary dataPosition;
    }

    internal sealed class ActionStackResourceToken
    {
        /// <summary>
        /// Internal access here versus protected internal on neighbouring fields makes no practical
        /// difference, since both are reachable throughout the assembly and neither type can be
        /// subclassed.
        /// </summary>
        internal static readonly ActionStackResourceToken dataPosition;
    }

    internal sealed class ActionStackStoreDictionary
    {
        protected internal static readonly ActionStackStoreDictionary dataPosition;
    }

    internal sealed class ActionStoreDictionary
    {
        protected internal static readonly ActionStoreDictionary dataPosition;
    }

    internal sealed class ActionStreamStoreDictionary
    {
        protected internal static readonly ActionStreamStoreDictionary dataPosition;
    }

    internal sealed class ActionTable
    {
        /// <summary>
        /// Static readonly null reference of type ActionTable.
        /// </summary>
        internal static readonly ActionTable dataPosition;
    }

    internal sealed class ActionTableStoreDictionary
    {
        internal static readonly ActionTableStoreDictionary dataPosition;
    }

    internal sealed class ActionTokenStoreDictionary
    {
        internal static readonly ActionTokenStoreDictionary dataPosition;
    }

    internal sealed class ActionTree
    {
        protected internal static readonly ActionTree dataPosition;
    }

    internal sealed class ActionTreeStoreDictionary
    {
        protected internal static readonly ActionTreeStoreDictionary dataPosition;
    }

    internal sealed class ActionType
    {
        /// <summary>
        /// ActionType.dataPosition has no static constructor behind it, so reading it needs no type
        /// initialization beyond zeroing and returns null.
        /// </summary>
        protected internal static readonly ActionType dataPosition;
    }

    internal sealed class ActionTypeStoreDictionary
    {
        protected internal static readonly ActionTypeStoreDictionary dataPosition;
    }

    /// <summary>
    /// Named Activator, so inside AltaRio.Core this class hides System.Activator. Code here that
    /// needs CreateInstance must write System.Activator in full.
    /// </summary>
    internal sealed class Activator
    {
        /// <summary>
        /// Holds null of this local Activator type. It offers no CreateInstance or any other member
        /// to call.
        /// </summary>
        protected internal static readonly Activator dataPosition;
    }

    internal sealed class ActivatorAttributeStoreDictionary
    {
        protected internal static readonly ActivatorAttributeStoreDictionary dataPosition;
    }

    internal sealed class ActivatorCollection
    {
        /// <summary>
        /// ActivatorCollection has no members besides this null field, so despite its name it
        /// stores no items.
        /// </summary>
        protected internal static readonly ActivatorCollection dataPosition;
    }

    internal sealed class ActivatorCollectionStoreDictionary
    {
        protected internal static readonly ActivatorCollectionStoreDictionary dataPosition;
    }

    internal sealed class ActivatorContextStoreDictionary
    {
        protected internal static readonly ActivatorContextStoreDictionary dataPosition;
    }

    internal sealed class ActivatorConverter
    {
        /// <summary>
        /// First of two self-typed fields in this class. Both are readonly with no initializer, so
        /// both hold null.
        /// </summary>
        internal static readonly ActivatorConverter dataPosition;

        /// <summary>
        /// Differs from dataPosition only in declared accessibility. For example,
        /// object.ReferenceEquals(ActivatorConverter.dataPosition, ActivatorConverter.category) is
        /// true, because both are null.
        /// </summary>
        protected internal static readonly ActivatorConverter category;
    }

    internal sealed class ActivatorConverterStoreDictionary
    {
        protected internal static readonly ActivatorConverterStoreDictionary dataPosition;
    }

    internal sealed class ActivatorDesignerStoreDictionary
    {
        internal static readonly ActivatorDesignerStoreDictionary dataPosition;
    }

    internal sealed class ActivatorDictionary
    {
        /// <summary>
        /// ActivatorDictionary stores no keys or values, and its one field is a null reference of
        /// its own type.
        /// </summary>
        internal static readonly ActivatorDictionary dataPosition;
    }

    internal sealed class ActivatorDictionaryStoreDictionary
    {
        protected internal static readonly ActivatorDictionaryStoreDictionary dataPosition;
    }

    internal sealed class ActivatorEditor
    {
        protected internal static readonly ActivatorEditor dataPosition;
    }

    internal sealed class ActivatorEditorStoreDictionary
    {
        protected internal static readonly ActivatorEditorStoreDictionary dataPosition;
    }

    internal sealed class ActivatorEventArgsStoreDictionary
    {
        protected internal static readonly ActivatorEventArgsStoreDictionary dataPosition;
    }

    internal sealed class ActivatorFactoryStoreDictionary
    {
        internal static readonly ActivatorFactoryStoreDictionary dataPosition;
    }

    internal sealed class ActivatorHelper
    {
        /// <summary>
        /// Static readonly null field of type ActivatorHelper.
        /// </summary>
        internal static readonly ActivatorHelper dataPosition;
    }

    internal sealed class ActivatorHelperStoreDictionary
    {
        protected internal static readonly ActivatorHelperStoreDictionary dataPosition;
    }

    internal sealed class ActivatorInfo
    {
        protected internal static readonly ActivatorInfo dataPosition;
    }

    internal sealed class ActivatorInfoStoreDictionary
    {
        internal static readonly ActivatorInfoStoreDictionary dataPosition;
    }

    internal sealed class ActivatorInvokerStoreDictionary
    {
        protected internal static readonly ActivatorInvokerStoreDictionary dataPosition;
    }

    internal sealed class ActivatorLayoutStoreDictionary
    {
        internal static readonly ActivatorLayoutStoreDictionary dataPosition;
    }

    internal sealed class ActivatorList
    {
        /// <summary>
        /// A null self-reference. Code reading ActivatorList.dataPosition.GetType() would throw
        /// NullReferenceException.
        /// </summary>
        internal static readonly ActivatorList dataPosition;
    }

    internal sealed class ActivatorListStoreDictionary
    {
        protected internal static readonly ActivatorListStoreDictionary dataPosition;
    }

    internal sealed class ActivatorLoaderStoreDictionary
    {
        protected internal static readonly ActivatorLoaderStoreDictionary dataPosition;
    }

    internal sealed class ActivatorManager
    {
        protected internal static readonly ActivatorManager dataPosition;
    }

    internal sealed class ActivatorManagerStoreDictionary
    {
        protected internal static readonly ActivatorManagerStoreDictionary dataPosition;
    }

    internal sealed class ActivatorOptionsStoreDictionary
    {
        internal static readonly ActivatorOptionsStoreDictionary dataPosition;
    }

    internal sealed class ActivatorProviderResourceToken
    {
        /// <summary>
        /// Carries only a null field, with no TestReference helper.
        /// </summary>
        internal static readonly ActivatorProviderResourceToken dataPosition;
    }

    internal sealed class ActivatorProviderStoreDictionary
    {
        internal static readonly ActivatorProviderStoreDictionary dataPosition;
    }

    internal sealed class ActivatorQueueStoreDictionary
    {
        protected internal static readonly ActivatorQueueStoreDictionary dataPosition;
    }

    internal sealed class ActivatorResolverStoreDictionary
    {
        internal static readonly ActivatorResolverStoreDictionary dataPosition;
    }

    internal sealed class ActivatorScopeResourceToken
    {
        protected internal static readonly ActivatorScopeResourceToken dataPosition;
    }

    internal sealed class ActivatorScopeStoreDictionary
    {
        internal static readonly ActivatorScopeStoreDictionary dataPosition;
    }

    internal sealed class ActivatorSerializer
    {
        /// <summary>
        /// ActivatorSerializer.dataPosition stays null for the same reason as its neighbours:
        /// readonly, no initializer, no static constructor.
        /// </summary>
        internal static readonly ActivatorSerializer dataPosition;
    }

    internal sealed class ActivatorSerializerStoreDictionary
    {
        protected internal static readonly ActivatorSerializerStoreDictionary dataPosition;
    }

    internal sealed class ActivatorService
    {
        protected internal static readonly ActivatorService dataPosition;
    }

    internal sealed class ActivatorServiceStoreDictionary
    {
        protected internal static readonly ActivatorServiceStoreDictionary dataPosition;
    }

    internal sealed class ActivatorSetStoreDictionary
    {
        protected internal static readonly ActivatorSetStoreDictionary dataPosition;
    }

    internal sealed class ActivatorSettingsStoreDictionary
    {
        protected internal static readonly ActivatorSettingsStoreDictionary dataPosition;
    }

    internal sealed class ActivatorSiteStoreDictionary
    {
        internal static readonly ActivatorSiteStoreDictionary dataPosition;
    }

    internal sealed class ActivatorStack
    {
        /// <summary>
        /// Internal static readonly field of the enclosing type, null by default.
        /// </summary>
        internal static readonly ActivatorStack dataPosition;
    }

    internal sealed class ActivatorStackStoreDictionary
    {
        /// <summary>
        /// Paired with category below, and both are null.
        /// </summary>
        protected internal static readonly ActivatorStackStoreDictionary dataPosition;

        /// <summary>
        /// Internal, while dataPosition above is protected internal. Within the assembly the two
        /// are equally reachable, and both evaluate to null.
        /// </summary>
        internal static readonly ActivatorStackStoreDictionary category;
    }

    internal sealed class ActivatorStoreDictionary
    {
        protected internal static readonly ActivatorStoreDictionary dataPosition;
    }

    internal sealed class ActivatorStreamStoreDictionary
    {
        internal static readonly ActivatorStreamStoreDictionary dataPosition;
    }

    internal sealed class ActivatorTableStoreDictionary
    {
        protected internal static readonly ActivatorTableStoreDictionary dataPosition;
    }

    internal sealed class ActivatorTokenStoreDictionary
    {
        /// <summary>
        /// Null self-typed readonly field.
        /// </summary>
        internal static readonly ActivatorTokenStoreDictionary dataPosition;
    }

    internal sealed class ActivatorTreeStoreDictionary
    {
        internal static readonly ActivatorTreeStoreDictionary dataPosition;
    }

    internal sealed class ActivatorTypeStoreDictionary
    {
        protected internal static readonly ActivatorTypeStoreDictionary dataPosition;
    }

    internal sealed class ActivityAttributeResourceToken
    {
        /// <summary>
        /// Holds no TestReference helper. The readonly field is its only member and is null.
        /// </summary>
        protected internal static readonly ActivityAttributeResourceToken dataPosition;
    }

    internal sealed class ActivityAttributeStoreDictionary
    {
        protected internal static readonly ActivityAttributeStoreDictionary dataPosition;
    }

    internal sealed class ActivityCollectionStoreDictionary
    {
        protected internal static readonly ActivityCollectionStoreDictionary dataPosition;
    }

    internal sealed class ActivityContext
    {
        /// <summary>
        /// ActivityContext.dataPosition defaults to null.
        /// </summary>
        internal static readonly ActivityContext dataPosition;
    }

    internal sealed class ActivityContextStoreDictionary
    {
        protected internal static readonly ActivityContextStoreDictionary dataPosition;
    }

    internal sealed class ActivityConverter
    {
        protected internal static readonly ActivityConverter dataPosition;
    }

    internal sealed class ActivityConverterStoreDictionary
    {
        protected internal static readonly ActivityConverterStoreDictionary dataPosition;
    }

    internal sealed class ActivityDesigner
    {
        protected internal static readonly ActivityDesigner dataPosition;
    }

    internal sealed class ActivityDesignerStoreDictionary
    {
        protected internal static readonly ActivityDesignerStoreDictionary dataPosition;
    }

    internal sealed class ActivityDictionary
    {
        /// <summary>
        /// ActivityDictionary offers no lookup members. This null field is all it declares.
        /// </summary>
        protected internal static readonly ActivityDictionary dataPosition;
    }

    internal sealed class ActivityDictionaryStoreDictionary
    {
        internal static readonly ActivityDictionaryStoreDictionary dataPosition;
    }

    internal sealed class ActivityEditorStoreDictionary
    {
        protected internal static readonly ActivityEditorStoreDictionary dataPosition;
    }

    internal sealed class ActivityEventArgsStoreDictionary
    {
        protected internal static readonly ActivityEventArgsStoreDictionary dataPosition;
    }

    internal sealed class ActivityFactoryStoreDictionary
    {
        protected internal static readonly ActivityFactoryStoreDictionary dataPosition;
    }

    internal sealed class ActivityHelper
    {
        protected internal static readonly ActivityHelper dataPosition;
    }

    internal sealed class ActivityHelperStoreDictionary
    {
        protected internal static readonly ActivityHelperStoreDictionary dataPosition;
    }

    internal sealed class ActivityInfoResourceToken
    {
        /// <summary>
        /// Static readonly field with no assignment anywhere in the class, so it holds null.
        /// </summary>
        protected internal static readonly ActivityInfoResourceToken dataPosition;
    }

    internal sealed class ActivityInfoStoreDictionary
    {
        internal static readonly ActivityInfoStoreDictionary dataPosition;
    }

    internal sealed class ActivityInvoker
    {
        protected internal static readonly ActivityInvoker dataPosition;
    }

    internal sealed class ActivityInvokerStoreDictionary
    {
        protected internal static readonly ActivityInvokerStoreDictionary dataPosition;
    }

    internal sealed class ActivityLayoutStoreDictionary
    {
        protected internal static readonly ActivityLayoutStoreDictionary dataPosition;
    }

    internal sealed class ActivityList
    {
        /// <summary>
        /// Null reference of type ActivityList.
        /// </summary>
        protected internal static readonly ActivityList dataPosition;
    }

    internal sealed class ActivityListStoreDictionary
    {
        internal static readonly ActivityListStoreDictionary dataPosition;
    }

    internal sealed class ActivityLoaderStoreDictionary
    {
        protected internal static readonly ActivityLoaderStoreDictionary dataPosition;
    }

    internal sealed class ActivityManagerStoreDictionary
    {
        protected internal static readonly ActivityManagerStoreDictionary dataPosition;
    }

    internal sealed class ActivityOptionsResourceToken
    {
        internal static readonly ActivityOptionsResourceToken dataPosition;
    }

    internal sealed class ActivityOptionsStoreDictionary
    {
        internal static readonly ActivityOptionsStoreDictionary dataPosition;
    }

    internal sealed class ActivityProvider
    {
        /// <summary>
        /// ActivityProvider.dataPosition reads as null.
        /// </summary>
        internal static readonly ActivityProvider dataPosition;
    }

    internal sealed class ActivityProviderStoreDictionary
    {
        protected internal static readonly ActivityProviderStoreDictionary dataPosition;
    }

    internal sealed class ActivityQueueResourceToken
    {
        protected internal static readonly ActivityQueueResourceToken dataPosition;
    }

    internal sealed class ActivityQueueStoreDictionary
    {
        protected internal static readonly ActivityQueueStoreDictionary dataPosition;
    }

    internal sealed class ActivityResolverStoreDictionary
    {
        internal static readonly ActivityResolverStoreDictionary dataPosition;
    }

    internal sealed class ActivityScopeStoreDictionary
    {
        internal static readonly ActivityScopeStoreDictionary dataPosition;
    }

    internal sealed class ActivitySerializerStoreDictionary
    {
        protected internal static readonly ActivitySerializerStoreDictionary dataPosition;
    }

    internal sealed class ActivityServiceStoreDictionary
    {
        internal static readonly ActivityServiceStoreDictionary dataPosition;
    }

    internal sealed class ActivitySet
    {
        /// <summary>
        /// Declared protected internal in a sealed class, which acts as internal. The value is
        /// null.
        /// </summary>
        protected internal static readonly ActivitySet dataPosition;
    }

    internal sealed class ActivitySetStoreDictionary
    {
        internal static readonly ActivitySetStoreDictionary dataPosition;
    }

    internal sealed class ActivitySettingsResourceToken
    {
        protected internal static readonly ActivitySettingsResourceToken dataPosition;
    }

    internal sealed class ActivitySettingsStoreDictionary
    {
        internal static readonly ActivitySettingsStoreDictionary dataPosition;
    }

    internal sealed class ActivitySite
    {
        protected internal static readonly ActivitySite dataPosition;
    }

    internal sealed class ActivitySiteStoreDictionary
    {
        internal static readonly ActivitySiteStoreDictionary dataPosition;
    }

    internal sealed class ActivityStack
    {
        /// <summary>
        /// ActivityStack.dataPosition is null, so it cannot serve as a ready instance.
        /// </summary>
        internal static readonly ActivityStack dataPosition;
    }

    internal sealed class ActivityStackStoreDictionary
    {
        protected internal static readonly ActivityStackStoreDictionary dataPosition;
    }

    internal sealed class ActivityStoreDictionary
    {
        protected internal static readonly ActivityStoreDictionary dataPosition;
    }

    internal sealed class ActivityStreamResourceToken
    {
        protected internal static readonly ActivityStreamResourceToken dataPosition;
    }

    internal sealed class ActivityStreamStoreDictionary
    {
        internal static readonly ActivityStreamStoreDictionary dataPosition;
    }

    internal sealed class ActivityTable
    {
        /// <summary>
        /// One of two null self-typed fields on ActivityTable.
        /// </summary>
        protected internal static readonly ActivityTable dataPosition;

        /// <summary>
        /// Holds null like dataPosition. Swapping reads between the two changes nothing observable.
        /// </summary>
        internal static readonly ActivityTable category;
    }

    internal sealed class ActivityTableStoreDictionary
    {
        protected internal static readonly ActivityTableStoreDictionary dataPosition;
    }

    internal sealed class ActivityTokenStoreDictionary
    {
        protected internal static readonly ActivityTokenStoreDictionary dataPosition;
    }

    internal sealed class ActivityTree
    {
        /// <summary>
        /// Internal static readonly, null by default.
        /// </summary>
        internal static readonly ActivityTree dataPosition;
    }

    internal sealed class ActivityTreeStoreDictionary
    {
        protected internal static readonly ActivityTreeStoreDictionary dataPosition;
    }

    internal sealed class ActivityType
    {
        /// <summary>
        /// ActivityType.dataPosition has no initializer and reads as null.
        /// </summary>
        internal static readonly ActivityType dataPosition;
    }

    internal sealed class ActivityTypeStoreDictionary
    {
        internal static readonly ActivityTypeStoreDictionary dataPosition;
    }

    internal sealed class Addin
    {
        /// <summary>
        /// Addin is sealed and declares only this null self-typed field.
        /// </summary>
        protected internal static readonly Addin dataPosition;
    }

    internal sealed class AddinAttribute
    {
        /// <summary>
        /// AddinAttribute does not derive from System.Attribute, so it cannot be applied with
        /// attribute syntax. Its field holds null.
        /// </summary>
        internal static readonly AddinAttribute dataPosition;
    }

    internal sealed class AddinAttributeStoreDictionary
    {
        internal static readonly AddinAttributeStoreDictionary dataPosition;
    }

    internal sealed class AddinCollection
    {
        protected internal static readonly AddinCollection dataPosition;
    }

    internal sealed class AddinCollectionStoreDictionary
    {
        internal static readonly AddinCollectionStoreDictionary dataPosition;
    }

    internal sealed class AddinContextStoreDictionary
    {
        internal static readonly AddinContextStoreDictionary dataPosition;
    }

    internal sealed class AddinConverterResourceToken
    {
        internal static readonly AddinConverterResourceToken dataPosition;
    }

    internal sealed class AddinConverterStoreDictionary
    {
        internal static readonly AddinConverterStoreDictionary dataPosition;
    }

    internal sealed class AddinDesignerStoreDictionary
    {
        protected internal static readonly AddinDesignerStoreDictionary dataPosition;
    }

    internal sealed class AddinDictionaryStoreDictionary
    {
        internal static readonly AddinDictionaryStoreDictionary dataPosition;
    }

    internal sealed class AddinEditor
    {
        /// <summary>
        /// Null readonly field of type AddinEditor.
        /// </summary>
        internal static readonly AddinEditor dataPosition;
    }

    internal sealed class AddinEditorStoreDictionary
    {
        protected internal static readonly AddinEditorStoreDictionary dataPosition;
    }

    internal sealed class AddinEventArgs
    {
        protected internal static readonly AddinEventArgs dataPosition;
    }

    internal sealed class AddinEventArgsStoreDictionary
    {
        protected internal static readonly AddinEventArgsStoreDictionary dataPosition;
    }

    internal sealed class AddinFactory
    {
        protected internal static readonly AddinFactory dataPosition;
    }

    internal sealed class AddinFactoryStoreDictionary
    {
        protected internal static readonly AddinFactoryStoreDictionary dataPosition;
    }

    internal sealed class AddinHelper
    {
        /// <summary>
        /// AddinHelper.dataPosition holds null.
        /// </summary>
        protected internal static readonly AddinHelper dataPosition;
    }

    internal sealed class AddinHelperStoreDictionary
    {
        internal static readonly AddinHelperStoreDictionary dataPosition;
    }

    internal sealed class AddinInfoStoreDictionary
    {
        protected internal static readonly AddinInfoStoreDictionary dataPosition;
    }

    internal sealed class AddinInvokerResourceToken
    {
        internal static readonly AddinInvokerResourceToken dataPosition;
    }

    internal sealed class AddinInvokerStoreDictionary
    {
        internal static readonly AddinInvokerStoreDictionary dataPosition;
    }

    internal sealed class AddinLayoutStoreDictionary
    {
        protected internal static readonly AddinLayoutStoreDictionary dataPosition;
    }

    internal sealed class AddinList
    {
        protected internal static readonly AddinList dataPosition;
    }

    internal sealed class AddinListStoreDictionary
    {
        protected internal static readonly AddinListStoreDictionary dataPosition;
    }

    internal sealed class AddinLoader
    {
        /// <summary>
        /// Static readonly self-reference, null because nothing in the class assigns it.
        /// </summary>
        protected internal static readonly AddinLoader dataPosition;
    }

    internal sealed class AddinLoaderStoreDictionary
    {
        protected internal static readonly AddinLoaderStoreDictionary dataPosition;
    }

    internal sealed class AddinManagerStoreDictionary
    {
        protected internal static readonly AddinManagerStoreDictionary dataPosition;
    }

    internal sealed class AddinOptions
    {
        /// <summary>
        /// AddinOptions carries no option values. Its only field is a null reference of its own
        /// type.
        /// </summary>
        internal static readonly AddinOptions dataPosition;
    }

    internal sealed class AddinOptionsStoreDictionary
    {
        protected internal static readonly AddinOptionsStoreDictionary dataPosition;
    }

    internal sealed class AddinProvider
    {
        /// <summary>
        /// First of AddinProvider's two null fields.
        /// </summary>
        protected internal static readonly AddinProvider dataPosition;

        /// <summary>
        /// Also null, so AddinProvider.category == AddinProvider.dataPosition evaluates to true.
        /// </summary>
        internal static readonly AddinProvider category;
    }

    internal sealed class AddinProviderStoreDictionary
    {
        protected internal static readonly AddinProviderStoreDictionary dataPosition;
    }

    internal sealed class AddinQueue
    {
        protected internal static readonly AddinQueue dataPosition;
    }

    internal sealed class AddinQueueStoreDictionary
    {
        protected internal static readonly AddinQueueStoreDictionary dataPosition;
    }

    internal sealed class AddinResolver
    {
        /// <summary>
        /// Null readonly field of type AddinResolver.
        /// </summary>
        protected internal static readonly AddinResolver dataPosition;
    }

    internal sealed class AddinResolverStoreDictionary
    {
        protected internal static readonly AddinResolverStoreDictionary dataPosition;
    }

    internal sealed class AddinScopeStoreDictionary
    {
        protected internal static readonly AddinScopeStoreDictionary dataPosition;
    }

    internal sealed class AddinSerializer
    {
        protected internal static readonly AddinSerializer dataPosition;
    }

    internal sealed class AddinSerializerStoreDictionary
    {
        protected internal static readonly AddinSerializerStoreDictionary dataPosition;
    }

    internal sealed class AddinServiceStoreDictionary
    {
        /// <summary>
        /// Paired with category below. Both fields are null.
        /// </summary>
        protected internal static readonly AddinServiceStoreDictionary dataPosition;

        /// <summary>
        /// Internal counterpart of the protected internal field above, holding the same null value.
        /// </summary>
        internal static readonly AddinServiceStoreDictionary category;
    }

    internal sealed class AddinSetResourceToken
    {
        internal static readonly AddinSetResourceToken dataPosition;
    }

    internal sealed class AddinSetStoreDictionary
    {
        internal static readonly AddinSetStoreDictionary dataPosition;
    }

    internal sealed class AddinSettingsStoreDictionary
    {
        internal static readonly AddinSettingsStoreDictionary dataPosition;
    }

    internal sealed class AddinSiteResourceToken
    {
        /// <summary>
        /// Only member is this null field, with no TestReference helper.
        /// </summary>
        internal static readonly AddinSiteResourceToken dataPosition;
    }

    internal sealed class AddinSiteStoreDictionary
    {
        internal static readonly AddinSiteStoreDictionary dataPosition;
    }

    internal sealed class AddinStack
    {
        /// <summary>
        /// AddinStack.dataPosition reads as null.
        /// </summary>
        protected internal static readonly AddinStack dataPosition;
    }

    internal sealed class AddinStackStoreDictionary
    {
        internal static readonly AddinStackStoreDictionary dataPosition;
    }

    internal sealed class AddinStoreDictionary
    {
        protected internal static readonly AddinStoreDictionary dataPosition;
    }

    internal sealed class AddinStreamStoreDictionary
    {
        protected internal static readonly AddinStreamStoreDictionary dataPosition;
    }

    internal sealed class AddinTableResourceToken
    {
        /// <summary>
        /// Static readonly, protected internal and therefore effectively internal in this sealed
        /// class, and null.
        /// </summary>
        protected internal static readonly AddinTableResourceToken dataPosition;
    }

    internal sealed class AddinTableStoreDictionary
    {
        protected internal static readonly AddinTableStoreDictionary dataPosition;
    }

    internal sealed class AddinToken
    {
        /// <summary>
        /// AddinToken holds no token data. The field is a null reference of its own type.
        /// </summary>
        protected internal static readonly AddinToken dataPosition;
    }

    internal sealed class AddinTokenStoreDictionary
    {
        /// <summary>
        /// Last self-typed field in the namespace. Like the rest, it is readonly with no
        /// initializer and holds null.
        /// </summary>
        protected internal static readonly AddinTokenStoreDictionary dataPosition;
    }
}
