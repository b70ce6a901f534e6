/*
 * Declares many internal sealed classes for AltaRio.Core, and nearly all have one member: a static
 * readonly field named dataPosition typed as the declaring class. PageSerializer is the one class
 * here with a second field of the same kind, named category. No field has an initializer and no
 * class has a static constructor, so every field here holds null. There are no methods, so nothing
 * flows between the types and no call order matters. Each field is an independent static slot
 * reached through its class name.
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

    #region PageAttribute

    /// <summary>
    /// PageAttribute derives only from object, not from System.Attribute. It cannot be applied in
    /// square brackets to any declaration, and doing so fails to compile.
    /// </summary>
    internal sealed class PageAttribute
    {
        /// <summary>
        /// Here protected internal adds nothing over internal, because the sealed modifier rules
        /// out the derived classes that protected would admit.
        /// </summary>
        protected internal static readonly PageAttribute dataPosition;
    }

    #endregion // PageAttribute

    #region PageAttributeStoreDictionary

    internal sealed class PageAttributeStoreDictionary
    {
        protected internal static readonly PageAttributeStoreDictionary dataPosition;
    }

    #endregion // PageAttributeStoreDictionary

    #region PageCollectionResourceToken

    /// <summary>
    /// C# gives this class an implicit public parameterless constructor. Any code in the assembly
    /// can write new PageCollectionResourceToken() and receive an object with no fields and no
    /// elements.
    /// </summary>
    internal sealed class PageCollectionResourceToken
    {
        protected internal static readonly PageCollectionResourceToken dataPosition;
    }

    #endregion // PageCollectionResourceToken

    #region PageCollectionStoreDictionary

    internal sealed class PageCollectionStoreDictionary
    {
        protected internal static readonly PageCollectionStoreDictionary dataPosition;
    }

    #endregion // PageCollectionStoreDictionary

    #region PageContextResourceToken

    /// <summary>
    /// The field below is internal, while most of its neighbours use protected internal. With the
    /// class sealed and internal, callers see no difference.
    /// </summary>
    internal sealed class PageContextResourceToken
    {
        internal static readonly PageContextResourceToken dataPosition;
    }

    #endregion // PageContextResourceToken

    #region PageContextStoreDictionary

    internal sealed class PageContextStoreDictionary
    {
        protected internal static readonly PageContextStoreDictionary dataPosition;
    }

    #endregion // PageContextStoreDictionary

    #region PageConverterStoreDictionary

    /// <summary>
    /// PageConverterStoreDictionary is neither a TypeConverter nor a JsonConverter and holds no
    /// mapping, so it cannot take part in conversion.
    /// </summary>
    internal sealed class PageConverterStoreDictionary
    {
        protected internal static readonly PageConverterStoreDictionary dataPosition;
    }

    #endregion // PageConverterStoreDictionary

    #region PageDesigner

    /// <summary>
    /// PageDesigner implements no interface and derives from no designer base in the imported
    /// design namespaces. It has no base list at all.
    /// </summary>
    internal sealed class PageDesigner
    {
        /// <summary>
        /// Only a static field initializer or a static constructor written inside PageDesigner can
        /// assign this field; readonly rejects any other assignment at compile time.
        /// </summary>
        internal static readonly PageDesigner dataPosition;
    }

    #endregion // PageDesigner

    #region PageDesignerStoreDictionary

    internal sealed class PageDesignerStoreDictionary
    {
        protected internal static readonly PageDesignerStoreDictionary dataPosition;
    }

    #endregion // PageDesignerStoreDictionary

    #region PageDictionary

    /// <summary>
    /// PageDictionary has no keys, values or indexer, so it supports no lookup by key.
    /// </summary>
    internal sealed class PageDictionary
    {
        protected internal static readonly PageDictionary dataPosition;
    }

    #endregion // PageDictionary

    #region PageDictionaryStoreDictionary

    internal sealed class PageDictionaryStoreDictionary
    {
        protected internal static readonly PageDictionaryStoreDictionary dataPosition;
    }

    #endregion // PageDictionaryStoreDictionary

    #region PageEventArgs

    /// <summary>
    /// PageEventArgs does not derive from System.EventArgs and carries no event payload.
    /// </summary>
    internal sealed class PageEventArgs
    {
        protected internal static readonly PageEventArgs dataPosition;
    }

    #endregion // PageEventArgs

    #region PageEventArgsStoreDictionary

    internal sealed class PageEventArgsStoreDictionary
    {
        protected internal static readonly PageEventArgsStoreDictionary dataPosition;
    }

    #endregion // PageEventArgsStoreDictionary

    #region PageFactoryStoreDictionary

    internal sealed class PageFactoryStoreDictionary
    {
        protected internal static readonly PageFactoryStoreDictionary dataPosition;
    }

    #endregion // PageFactoryStoreDictionary

    #region PageHelperResourceToken

    internal sealed class PageHelperResourceToken
    {
        protected internal static readonly PageHelperResourceToken dataPosition;
    }

    #endregion // PageHelperResourceToken

    #region PageHelperStoreDictionary

    internal sealed class PageHelperStoreDictionary
    {
        protected internal static readonly PageHelperStoreDictionary dataPosition;
    }

    #endregion // PageHelperStoreDictionary

    #region PageInfoResourceToken

    internal sealed class PageInfoResourceToken
    {
        protected internal static readonly PageInfoResourceToken dataPosition;
    }

    #endregion // PageInfoResourceToken

    #region PageInfoStoreDictionary

    internal sealed class PageInfoStoreDictionary
    {
        internal static readonly PageInfoStoreDictionary dataPosition;
    }

    #endregion // PageInfoStoreDictionary

    #region PageInvokerStoreDictionary

    internal sealed class PageInvokerStoreDictionary
    {
        protected internal static readonly PageInvokerStoreDictionary dataPosition;
    }

    #endregion // PageInvokerStoreDictionary

    #region PageLayoutStoreDictionary

    internal sealed class PageLayoutStoreDictionary
    {
        protected internal static readonly PageLayoutStoreDictionary dataPosition;
    }

    #endregion // PageLayoutStoreDictionary

    #region PageListStoreDictionary

    internal sealed class PageListStoreDictionary
    {
        internal static readonly PageListStoreDictionary dataPosition;
    }

    #endregion // PageListStoreDictionary

    #region PageLoader

    /// <summary>
    /// PageLoader has no method, so it loads nothing. The type can only be named or instantiated
    /// empty.
    /// </summary>
    internal sealed class PageLoader
    {
        protected internal static readonly PageLoader dataPosition;
    }

    #endregion // PageLoader

    #region PageLoaderStoreDictionary

    internal sealed class PageLoaderStoreDictionary
    {
        protected internal static readonly PageLoaderStoreDictionary dataPosition;
    }

    #endregion // PageLoaderStoreDictionary

    #region PageOptionsStoreDictionary

    internal sealed class PageOptionsStoreDictionary
    {
        protected internal static readonly PageOptionsStoreDictionary dataPosition;
    }

    #endregion // PageOptionsStoreDictionary

    #region PageProviderStoreDictionary

    internal sealed class PageProviderStoreDictionary
    {
        protected internal static readonly PageProviderStoreDictionary dataPosition;
    }

    #endregion // PageProviderStoreDictionary

    #region PageQueueResourceToken

    internal sealed class PageQueueResourceToken
    {
        protected internal static readonly PageQueueResourceToken dataPosition;
    }

    #endregion // PageQueueResourceToken

    #region PageQueueStoreDictionary

    internal sealed class PageQueueStoreDictionary
    {
        internal static readonly PageQueueStoreDictionary dataPosition;
    }

    #endregion // PageQueueStoreDictionary

    #region PageResolverStoreDictionary

    internal sealed class PageResolverStoreDictionary
    {
        internal static readonly PageResolverStoreDictionary dataPosition;
    }

    #endregion // PageResolverStoreDictionary

    #region PageResourceToken

    internal sealed class PageResourceToken
    {
        protected internal static readonly PageResourceToken dataPosition;
    }

    #endregion // PageResourceToken

    #region PageScopeResourceToken

    internal sealed class PageScopeResourceToken
    {
        protected internal static readonly PageScopeResourceToken dataPosition;
    }

    #endregion // PageScopeResourceToken

    #region PageScopeStoreDictionary

    internal sealed class PageScopeStoreDictionary
    {
        protected internal static readonly PageScopeStoreDictionary dataPosition;
    }

    #endregion // PageScopeStoreDictionary

    #region PageSerializer

    /// <summary>
    /// PageSerializer is the only class in this file with two static fields. They are separate
    /// slots, so giving one a value would not change the other.
    /// </summary>
    internal sealed class PageSerializer
    {
        /// <summary>
        /// The field is protected internal, which in this sealed class means the same as internal.
        /// </summary>
        protected internal static readonly PageSerializer dataPosition;

        /// <summary>
        /// category is plain internal. Like dataPosition it has no initializer, so
        /// PageSerializer.category ?? x evaluates to x.
        /// </summary>
        internal static readonly PageSerializer category;
    }

    #endregion // PageSerializer

    #region PageSerializerStoreDictionary

    internal sealed class PageSerializerStoreDictionary
    {
        internal static readonly PageSerializerStoreDictionary dataPosition;
    }

    #endregion // PageSerializerStoreDictionary

    #region PageService

    /// <summary>
    /// Instances of PageService hold no state and inherit Equals and GetHashCode from object, so
    /// two instances compare equal only when they are the same reference.
    /// </summary>
    internal sealed class PageService
    {
        internal static readonly PageService dataPosition;
    }

    #endregion // PageService

    #region PageServiceStoreDictionary

    internal sealed class PageServiceStoreDictionary
    {
        protected internal static readonly PageServiceStoreDictionary dataPosition;
    }

    #endregion // PageServiceStoreDictionary

    #region PageSetStoreDictionary

    internal sealed class PageSetStoreDictionary
    {
        protected internal static readonly PageSetStoreDictionary dataPosition;
    }

    #endregion // PageSetStoreDictionary

    #region PageSettings

    /// <summary>
    /// PageSettings keeps no setting values and has no properties, so under Json.NET's default
    /// settings an instance serializes as an empty object.
    /// </summary>
    internal sealed class PageSettings
    {
        protected internal static readonly PageSettings dataPosition;
    }

    #endregion // PageSettings

    #region PageSettingsStoreDictionary

    internal sealed class PageSettingsStoreDictionary
    {
        protected internal static readonly PageSettingsStoreDictionary dataPosition;
    }

    #endregion // PageSettingsStoreDictionary

    #region PageSite

    /// <summary>
    /// PageSite does not implement ISite, so it cannot be assigned to a component's Site property.
    /// </summary>
    internal sealed class PageSite
    {
        internal static readonly PageSite dataPosition;
    }

    #endregion // PageSite

    #region PageSiteStoreDictionary

    internal sealed class PageSiteStoreDictionary
    {
        protected internal static readonly PageSiteStoreDictionary dataPosition;
    }

    #endregion // PageSiteStoreDictionary

    #region PageStackStoreDictionary

    internal sealed class PageStackStoreDictionary
    {
        protected internal static readonly PageStackStoreDictionary dataPosition;
    }

    #endregion // PageStackStoreDictionary

    #region PageStoreDictionary

    internal sealed class PageStoreDictionary
    {
        internal static readonly PageStoreDictionary dataPosition;
    }

    #endregion // PageStoreDictionary

    #region PageStreamStoreDictionary

    internal sealed class PageStreamStoreDictionary
    {
        protected internal static readonly PageStreamStoreDictionary dataPosition;
    }

    #endregion // PageStreamStoreDictionary

    #region PageTableStoreDictionary

    internal sealed class PageTableStoreDictionary
    {
        protected internal static readonly PageTableStoreDictionary dataPosition;
    }

    #endregion // PageTableStoreDictionary

    #region PageTokenResourceToken

    internal sealed class PageTokenResourceToken
    {
        protected internal static readonly PageTokenResourceToken dataPosition;
    }

    #endregion // PageTokenResourceToken

    #region PageTokenStoreDictionary

    internal sealed class PageTokenStoreDictionary
    {
        protected internal static readonly PageTokenStoreDictionary dataPosition;
    }

    #endregion // PageTokenStoreDictionary

    #region PageTreeResourceToken

    internal sealed class PageTreeResourceToken
    {
        protected internal static readonly PageTreeResourceToken dataPosition;
    }

    #endregion // PageTreeResourceToken

    #region PageTreeStoreDictionary

    internal sealed class PageTreeStoreDictionary
    {
        internal static readonly PageTreeStoreDictionary dataPosition;
    }

    #endregion // PageTreeStoreDictionary

    #region PageType

    /// <summary>
    /// PageType carries no metadata and is unrelated to System.Type.
    /// </summary>
    internal sealed class PageType
    {
        protected internal static readonly PageType dataPosition;
    }

    #endregion // PageType

    #region PageTypeStoreDictionary

    /// <summary>
    /// Static members must be read through the type name. PageTypeStoreDictionary.dataPosition
    /// compiles, but reading dataPosition through an instance does not.
    /// </summary>
    internal sealed class PageTypeStoreDictionary
    {
        protected internal static readonly PageTypeStoreDictionary dataPosition;
    }

    #endregion // PageTypeStoreDictionary
}
