/*
 * Declares a set of internal sealed classes for AltaRio.Core, each containing a single static
 * readonly field named dataPosition whose type is its own declaring class. With no initializers
 * and no static constructors, every one of these fields is null, and no class has code that
 * assigns it. The classes have no methods or instance fields, so no data moves between them and no
 * calls need ordering. Accessibility differs only between internal and protected internal, which
 * in sealed classes reach the same code.
 */
using System.Windows.Forms;

using AltaRio.Core;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AltaRio.Core
{
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using AltaRio.Core;

    #region PaneAttribute

    /// <summary>
    /// PaneAttribute derives from object rather than System.Attribute, so writing it in square
    /// brackets on a declaration does not compile.
    /// </summary>
    internal sealed class PaneAttribute
    {
        /// <summary>
        /// Each class's dataPosition is a separate static slot, so PaneAttribute.dataPosition and
        /// PaneAttributeStoreDictionary.dataPosition share only a name.
        /// </summary>
        protected internal static readonly PaneAttribute dataPosition;
    }

    #endregion // PaneAttribute

    #region PaneAttributeStoreDictionary

    internal sealed class PaneAttributeStoreDictionary
    {
        protected internal static readonly PaneAttributeStoreDictionary dataPosition;
    }

    #endregion // PaneAttributeStoreDictionary

    #region PaneCollectionStoreDictionary

    /// <summary>
    /// The class holds no elements and declares no GetEnumerator or indexer.
    /// </summary>
    internal sealed class PaneCollectionStoreDictionary
    {
        internal static readonly PaneCollectionStoreDictionary dataPosition;
    }

    #endregion // PaneCollectionStoreDictionary

    #region PaneContext

    /// <summary>
    /// An implicit public parameterless constructor exists, so new PaneContext() is allowed within
    /// the assembly and yields an object with nothing in it.
    /// </summary>
    internal sealed class PaneContext
    {
        internal static readonly PaneContext dataPosition;
    }

    #endregion // PaneContext

    #region PaneContextStoreDictionary

    internal sealed class PaneContextStoreDictionary
    {
        protected internal static readonly PaneContextStoreDictionary dataPosition;
    }

    #endregion // PaneContextStoreDictionary

    #region PaneConverter

    /// <summary>
    /// PaneConverter is neither a TypeConverter nor a JsonConverter and has no conversion method.
    /// </summary>
    internal sealed class PaneConverter
    {
        internal static readonly PaneConverter dataPosition;
    }

    #endregion // PaneConverter

    #region PaneConverterStoreDictionary

    internal sealed class PaneConverterStoreDictionary
    {
        protected internal static readonly PaneConverterStoreDictionary dataPosition;
    }

    #endregion // PaneConverterStoreDictionary

    #region PaneDesignerStoreDictionary

    internal sealed class PaneDesignerStoreDictionary
    {
        protected internal static readonly PaneDesignerStoreDictionary dataPosition;
    }

    #endregion // PaneDesignerStoreDictionary

    #region PaneDictionaryStoreDictionary

    internal sealed class PaneDictionaryStoreDictionary
    {
        protected internal static readonly PaneDictionaryStoreDictionary dataPosition;
    }

    #endregion // PaneDictionaryStoreDictionary

    #region PaneEventArgs

    /// <summary>
    /// PaneEventArgs does not derive from System.EventArgs and carries no event data.
    /// </summary>
    internal sealed class PaneEventArgs
    {
        protected internal static readonly PaneEventArgs dataPosition;
    }

    #endregion // PaneEventArgs

    #region PaneEventArgsStoreDictionary

    internal sealed class PaneEventArgsStoreDictionary
    {
        protected internal static readonly PaneEventArgsStoreDictionary dataPosition;
    }

    #endregion // PaneEventArgsStoreDictionary

    #region PaneFactoryStoreDictionary

    internal sealed class PaneFactoryStoreDictionary
    {
        internal static readonly PaneFactoryStoreDictionary dataPosition;
    }

    #endregion // PaneFactoryStoreDictionary

    #region PaneHelperStoreDictionary

    internal sealed class PaneHelperStoreDictionary
    {
        protected internal static readonly PaneHelperStoreDictionary dataPosition;
    }

    #endregion // PaneHelperStoreDictionary

    #region PaneInfoStoreDictionary

    internal sealed class PaneInfoStoreDictionary
    {
        protected internal static readonly PaneInfoStoreDictionary dataPosition;
    }

    #endregion // PaneInfoStoreDictionary

    #region PaneInvokerStoreDictionary

    internal sealed class PaneInvokerStoreDictionary
    {
        protected internal static readonly PaneInvokerStoreDictionary dataPosition;
    }

    #endregion // PaneInvokerStoreDictionary

    #region PaneLayout

    /// <summary>
    /// PaneLayout has neither methods nor instance state, so it performs no layout.
    /// </summary>
    internal sealed class PaneLayout
    {
        protected internal static readonly PaneLayout dataPosition;
    }

    #endregion // PaneLayout

    #region PaneLayoutStoreDictionary

    internal sealed class PaneLayoutStoreDictionary
    {
        protected internal static readonly PaneLayoutStoreDictionary dataPosition;
    }

    #endregion // PaneLayoutStoreDictionary

    #region PaneListStoreDictionary

    internal sealed class PaneListStoreDictionary
    {
        protected internal static readonly PaneListStoreDictionary dataPosition;
    }

    #endregion // PaneListStoreDictionary

    #region PaneLoaderStoreDictionary

    internal sealed class PaneLoaderStoreDictionary
    {
        internal static readonly PaneLoaderStoreDictionary dataPosition;
    }

    #endregion // PaneLoaderStoreDictionary

    #region PaneOptions

    /// <summary>
    /// PaneOptions exposes no option values, so a new instance has no properties to set.
    /// </summary>
    internal sealed class PaneOptions
    {
        protected internal static readonly PaneOptions dataPosition;
    }

    #endregion // PaneOptions

    #region PaneOptionsStoreDictionary

    internal sealed class PaneOptionsStoreDictionary
    {
        protected internal static readonly PaneOptionsStoreDictionary dataPosition;
    }

    #endregion // PaneOptionsStoreDictionary

    #region PaneProvider

    /// <summary>
    /// PaneProvider implements no interface, IServiceProvider included, so it cannot be passed
    /// where a service provider is required.
    /// </summary>
    internal sealed class PaneProvider
    {
        protected internal static readonly PaneProvider dataPosition;
    }

    #endregion // PaneProvider

    #region PaneProviderStoreDictionary

    internal sealed class PaneProviderStoreDictionary
    {
        internal static readonly PaneProviderStoreDictionary dataPosition;
    }

    #endregion // PaneProviderStoreDictionary

    #region PaneQueueStoreDictionary

    internal sealed class PaneQueueStoreDictionary
    {
        protected internal static readonly PaneQueueStoreDictionary dataPosition;
    }

    #endregion // PaneQueueStoreDictionary

    #region PaneResolver

    /// <summary>
    /// Because dataPosition holds no instance, PaneResolver.dataPosition is PaneResolver is false,
    /// and any member call through it throws NullReferenceException.
    /// </summary>
    internal sealed class PaneResolver
    {
        protected internal static readonly PaneResolver dataPosition;
    }

    #endregion // PaneResolver

    #region PaneResolverStoreDictionary

    internal sealed class PaneResolverStoreDictionary
    {
        protected internal static readonly PaneResolverStoreDictionary dataPosition;
    }

    #endregion // PaneResolverStoreDictionary

    #region PaneScope

    /// <summary>
    /// The field is plain internal instead of protected internal. With the class sealed, this
    /// changes no caller's access.
    /// </summary>
    internal sealed class PaneScope
    {
        internal static readonly PaneScope dataPosition;
    }

    #endregion // PaneScope

    #region PaneScopeStoreDictionary

    internal sealed class PaneScopeStoreDictionary
    {
        protected internal static readonly PaneScopeStoreDictionary dataPosition;
    }

    #endregion // PaneScopeStoreDictionary

    #region PaneSerializerResourceToken

    internal sealed class PaneSerializerResourceToken
    {
        protected internal static readonly PaneSerializerResourceToken dataPosition;
    }

    #endregion // PaneSerializerResourceToken

    #region PaneSerializerStoreDictionary

    internal sealed class PaneSerializerStoreDictionary
    {
        protected internal static readonly PaneSerializerStoreDictionary dataPosition;
    }

    #endregion // PaneSerializerStoreDictionary

    #region PaneService

    /// <summary>
    /// A value for this field would have to come from a field initializer or static constructor
    /// inside PaneService, because readonly forbids setting it anywhere else.
    /// </summary>
    internal sealed class PaneService
    {
        protected internal static readonly PaneService dataPosition;
    }

    #endregion // PaneService

    #region PaneServiceStoreDictionary

    internal sealed class PaneServiceStoreDictionary
    {
        protected internal static readonly PaneServiceStoreDictionary dataPosition;
    }

    #endregion // PaneServiceStoreDictionary

    #region PaneSet

    /// <summary>
    /// PaneSet holds no members and offers no add operation or membership test.
    /// </summary>
    internal sealed class PaneSet
    {
        internal static readonly PaneSet dataPosition;
    }

    #endregion // PaneSet

    #region PaneSetStoreDictionary

    internal sealed class PaneSetStoreDictionary
    {
        protected internal static readonly PaneSetStoreDictionary dataPosition;
    }

    #endregion // PaneSetStoreDictionary

    #region PaneSettingsStoreDictionary

    internal sealed class PaneSettingsStoreDictionary
    {
        protected internal static readonly PaneSettingsStoreDictionary dataPosition;
    }

    #endregion // PaneSettingsStoreDictionary

    #region PaneSiteStoreDictionary

    internal sealed class PaneSiteStoreDictionary
    {
        protected internal static readonly PaneSiteStoreDictionary dataPosition;
    }

    #endregion // PaneSiteStoreDictionary

    #region PaneStack

    /// <summary>
    /// PaneStack offers no push or pop and holds nothing.
    /// </summary>
    internal sealed class PaneStack
    {
        protected internal static readonly PaneStack dataPosition;
    }

    #endregion // PaneStack

    #region PaneStackStoreDictionary

    internal sealed class PaneStackStoreDictionary
    {
        protected internal static readonly PaneStackStoreDictionary dataPosition;
    }

    #endregion // PaneStackStoreDictionary

    #region PaneStoreDictionary

    internal sealed class PaneStoreDictionary
    {
        protected internal static readonly PaneStoreDictionary dataPosition;
    }

    #endregion // PaneStoreDictionary

    #region PaneStreamStoreDictionary

    internal sealed class PaneStreamStoreDictionary
    {
        internal static readonly PaneStreamStoreDictionary dataPosition;
    }

    #endregion // PaneStreamStoreDictionary

    #region PaneTable

    /// <summary>
    /// Equals and GetHashCode are not overridden, so two PaneTable instances are equal only if they
    /// are the same reference.
    /// </summary>
    internal sealed class PaneTable
    {
        protected internal static readonly PaneTable dataPosition;
    }

    #endregion // PaneTable

    #region PaneTableStoreDictionary

    internal sealed class PaneTableStoreDictionary
    {
        protected internal static readonly PaneTableStoreDictionary dataPosition;
    }

    #endregion // PaneTableStoreDictionary

    #region PaneToken

    /// <summary>
    /// Static fields are read through the type name only: PaneToken.dataPosition compiles, while
    /// reading it through an instance does not.
    /// </summary>
    internal sealed class PaneToken
    {
        protected internal static readonly PaneToken dataPosition;
    }

    #endregion // PaneToken

    #region PaneTokenStoreDictionary

    internal sealed class PaneTokenStoreDictionary
    {
        protected internal static readonly PaneTokenStoreDictionary dataPosition;
    }

    #endregion // PaneTokenStoreDictionary

    #region PaneTreeStoreDictionary

    internal sealed class PaneTreeStoreDictionary
    {
        protected internal static readonly PaneTreeStoreDictionary dataPosition;
    }

    #endregion // PaneTreeStoreDictionary

    #region PaneTypeResourceToken

    internal sealed class PaneTypeResourceToken
    {
        protected internal static readonly PaneTypeResourceToken dataPosition;
    }

    #endregion // PaneTypeResourceToken

    #region PaneTypeStoreDictionary

    /// <summary>
    /// The last class in the file has the same single-field shape, with its field declared plain
    /// internal.
    /// </summary>
    internal sealed class PaneTypeStoreDictionary
    {
        internal static readonly PaneTypeStoreDictionary dataPosition;
    }

    #endregion // PaneTypeStoreDictionary
}
