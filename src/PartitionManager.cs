/*
 * Declares the Partition family of internal sealed classes in AltaRio.Core, and each holds a
 * static readonly field named dataPosition typed as the class itself. Four of them, Partition,
 * PartitionInvokerStoreDictionary, PartitionScope and PartitionSite, hold a second such field
 * named category. No field has an initializer and no class has a static constructor, so every
 * field in the file is null. There are no methods or instance fields, so nothing passes between
 * these types and no calls need ordering. Access is either internal or protected internal, which
 * reach the same code because each class is sealed.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AltaRio.Core
{
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    using AltaRio.Core;

    #region Partition

    /// <summary>
    /// Partition has no methods, so it does no partitioning, and its two static fields are its only
    /// members.
    /// </summary>
    internal sealed class Partition
    {
        /// <summary>
        /// The field is protected internal, so within this sealed class it is reachable from
        /// exactly the code an internal field would be.
        /// </summary>
        protected internal static readonly Partition dataPosition;

        /// <summary>
        /// category is independent of dataPosition, so assigning one in a static constructor would
        /// leave the other untouched.
        /// </summary>
        internal static readonly Partition category;
    }

    #endregion // Partition

    #region PartitionAttribute

    /// <summary>
    /// PartitionAttribute derives from object, not System.Attribute, so it cannot be applied in
    /// square brackets.
    /// </summary>
    internal sealed class PartitionAttribute
    {
        internal static readonly PartitionAttribute dataPosition;
    }

    #endregion // PartitionAttribute

    #region PartitionAttributeStoreDictionary

    internal sealed class PartitionAttributeStoreDictionary
    {
        protected internal static readonly PartitionAttributeStoreDictionary dataPosition;
    }

    #endregion // PartitionAttributeStoreDictionary

    #region PartitionCollectionStoreDictionary

    internal sealed class PartitionCollectionStoreDictionary
    {
        protected internal static readonly PartitionCollectionStoreDictionary dataPosition;
    }

    #endregion // PartitionCollectionStoreDictionary

    #region PartitionContext

    /// <summary>
    /// C# supplies an implicit public parameterless constructor, so new PartitionContext() is
    /// allowed in this assembly and yields an empty object.
    /// </summary>
    internal sealed class PartitionContext
    {
        protected internal static readonly PartitionContext dataPosition;
    }

    #endregion // PartitionContext

    #region PartitionContextStoreDictionary

    internal sealed class PartitionContextStoreDictionary
    {
        protected internal static readonly PartitionContextStoreDictionary dataPosition;
    }

    #endregion // PartitionContextStoreDictionary

    #region PartitionConverterStoreDictionary

    internal sealed class PartitionConverterStoreDictionary
    {
        protected internal static readonly PartitionConverterStoreDictionary dataPosition;
    }

    #endregion // PartitionConverterStoreDictionary

    #region PartitionDesignerResourceToken

    internal sealed class PartitionDesignerResourceToken
    {
        protected internal static readonly PartitionDesignerResourceToken dataPosition;
    }

    #endregion // PartitionDesignerResourceToken

    #region PartitionDesignerStoreDictionary

    internal sealed class PartitionDesignerStoreDictionary
    {
        protected internal static readonly PartitionDesignerStoreDictionary dataPosition;
    }

    #endregion // PartitionDesignerStoreDictionary

    #region PartitionDictionary

    /// <summary>
    /// PartitionDictionary has no keys, values or indexer.
    /// </summary>
    internal sealed class PartitionDictionary
    {
        protected internal static readonly PartitionDictionary dataPosition;
    }

    #endregion // PartitionDictionary

    #region PartitionDictionaryStoreDictionary

    internal sealed class PartitionDictionaryStoreDictionary
    {
        internal static readonly PartitionDictionaryStoreDictionary dataPosition;
    }

    #endregion // PartitionDictionaryStoreDictionary

    #region PartitionEditorStoreDictionary

    internal sealed class PartitionEditorStoreDictionary
    {
        internal static readonly PartitionEditorStoreDictionary dataPosition;
    }

    #endregion // PartitionEditorStoreDictionary

    #region PartitionEventArgs

    /// <summary>
    /// PartitionEventArgs does not derive from System.EventArgs and holds no event data.
    /// </summary>
    internal sealed class PartitionEventArgs
    {
        protected internal static readonly PartitionEventArgs dataPosition;
    }

    #endregion // PartitionEventArgs

    #region PartitionEventArgsStoreDictionary

    internal sealed class PartitionEventArgsStoreDictionary
    {
        internal static readonly PartitionEventArgsStoreDictionary dataPosition;
    }

    #endregion // PartitionEventArgsStoreDictionary

    #region PartitionFactoryStoreDictionary

    internal sealed class PartitionFactoryStoreDictionary
    {
        protected internal static readonly PartitionFactoryStoreDictionary dataPosition;
    }

    #endregion // PartitionFactoryStoreDictionary

    #region PartitionHelperStoreDictionary

    internal sealed class PartitionHelperStoreDictionary
    {
        internal static readonly PartitionHelperStoreDictionary dataPosition;
    }

    #endregion // PartitionHelperStoreDictionary

    #region PartitionInfo

    /// <summary>
    /// PartitionInfo has no instance fields or properties, so it carries no information.
    /// </summary>
    internal sealed class PartitionInfo
    {
        internal static readonly PartitionInfo dataPosition;
    }

    #endregion // PartitionInfo

    #region PartitionInfoStoreDictionary

    internal sealed class PartitionInfoStoreDictionary
    {
        protected internal static readonly PartitionInfoStoreDictionary dataPosition;
    }

    #endregion // PartitionInfoStoreDictionary

    #region PartitionInvoker

    /// <summary>
    /// PartitionInvoker has no method to invoke and no delegate field to call.
    /// </summary>
    internal sealed class PartitionInvoker
    {
        internal static readonly PartitionInvoker dataPosition;
    }

    #endregion // PartitionInvoker

    #region PartitionInvokerStoreDictionary

    internal sealed class PartitionInvokerStoreDictionary
    {
        /// <summary>
        /// Because the field is readonly, only a static initializer or static constructor of
        /// PartitionInvokerStoreDictionary can set it, and an assignment anywhere else fails to
        /// compile.
        /// </summary>
        protected internal static readonly PartitionInvokerStoreDictionary dataPosition;

        /// <summary>
        /// This is the second null slot in this class, so reading
        /// PartitionInvokerStoreDictionary.category ?? x evaluates to x.
        /// </summary>
        internal static readonly PartitionInvokerStoreDictionary category;
    }

    #endregion // PartitionInvokerStoreDictionary

    #region PartitionLayoutStoreDictionary

    internal sealed class PartitionLayoutStoreDictionary
    {
        protected internal static readonly PartitionLayoutStoreDictionary dataPosition;
    }

    #endregion // PartitionLayoutStoreDictionary

    #region PartitionList

    /// <summary>
    /// PartitionList declares no GetEnumerator, indexer or element storage.
    /// </summary>
    internal sealed class PartitionList
    {
        internal static readonly PartitionList dataPosition;
    }

    #endregion // PartitionList

    #region PartitionListStoreDictionary

    internal sealed class PartitionListStoreDictionary
    {
        protected internal static readonly PartitionListStoreDictionary dataPosition;
    }

    #endregion // PartitionListStoreDictionary

    #region PartitionLoader

    /// <summary>
    /// PartitionLoader has no load method and no state.
    /// </summary>
    internal sealed class PartitionLoader
    {
        protected internal static readonly PartitionLoader dataPosition;
    }

    #endregion // PartitionLoader

    #region PartitionLoaderStoreDictionary

    internal sealed class PartitionLoaderStoreDictionary
    {
        protected internal static readonly PartitionLoaderStoreDictionary dataPosition;
    }

    #endregion // PartitionLoaderStoreDictionary

    #region PartitionManagerStoreDictionary

    internal sealed class PartitionManagerStoreDictionary
    {
        protected internal static readonly PartitionManagerStoreDictionary dataPosition;
    }

    #endregion // PartitionManagerStoreDictionary

    #region PartitionOptions

    /// <summary>
    /// PartitionOptions exposes no option values.
    /// </summary>
    internal sealed class PartitionOptions
    {
        protected internal static readonly PartitionOptions dataPosition;
    }

    #endregion // PartitionOptions

    #region PartitionOptionsStoreDictionary

    internal sealed class PartitionOptionsStoreDictionary
    {
        internal static readonly PartitionOptionsStoreDictionary dataPosition;
    }

    #endregion // PartitionOptionsStoreDictionary

    #region PartitionProvider

    /// <summary>
    /// PartitionProvider implements no interface, IServiceProvider included.
    /// </summary>
    internal sealed class PartitionProvider
    {
        protected internal static readonly PartitionProvider dataPosition;
    }

    #endregion // PartitionProvider

    #region PartitionProviderStoreDictionary

    internal sealed class PartitionProviderStoreDictionary
    {
        protected internal static readonly PartitionProviderStoreDictionary dataPosition;
    }

    #endregion // PartitionProviderStoreDictionary

    #region PartitionQueue

    /// <summary>
    /// PartitionQueue offers no enqueue or dequeue and holds no items.
    /// </summary>
    internal sealed class PartitionQueue
    {
        internal static readonly PartitionQueue dataPosition;
    }

    #endregion // PartitionQueue

    #region PartitionQueueStoreDictionary

    internal sealed class PartitionQueueStoreDictionary
    {
        protected internal static readonly PartitionQueueStoreDictionary dataPosition;
    }

    #endregion // PartitionQueueStoreDictionary

    #region PartitionResolver

    /// <summary>
    /// Equals and GetHashCode are inherited from object, so PartitionResolver instances compare by
    /// reference.
    /// </summary>
    internal sealed class PartitionResolver
    {
        protected internal static readonly PartitionResolver dataPosition;
    }

    #endregion // PartitionResolver

    #region PartitionResolverStoreDictionary

    internal sealed class PartitionResolverStoreDictionary
    {
        protected internal static readonly PartitionResolverStoreDictionary dataPosition;
    }

    #endregion // PartitionResolverStoreDictionary

    #region PartitionScope

    internal sealed class PartitionScope
    {
        /// <summary>
        /// This is one of two static fields in PartitionScope. Both must be read through the type
        /// name, because C# does not allow static access through an instance.
        /// </summary>
        protected internal static readonly PartitionScope dataPosition;

        /// <summary>
        /// category is plain internal here, while dataPosition is protected internal. In a sealed
        /// class the two reach the same callers.
        /// </summary>
        internal static readonly PartitionScope category;
    }

    #endregion // PartitionScope

    #region PartitionScopeStoreDictionary

    internal sealed class PartitionScopeStoreDictionary
    {
        protected internal static readonly PartitionScopeStoreDictionary dataPosition;
    }

    #endregion // PartitionScopeStoreDictionary

    #region PartitionSerializer

    /// <summary>
    /// With no instance members, a PartitionSerializer instance serializes as an empty JSON object
    /// under Json.NET's default settings.
    /// </summary>
    internal sealed class PartitionSerializer
    {
        protected internal static readonly PartitionSerializer dataPosition;
    }

    #endregion // PartitionSerializer

    #region PartitionSerializerStoreDictionary

    internal sealed class PartitionSerializerStoreDictionary
    {
        internal static readonly PartitionSerializerStoreDictionary dataPosition;
    }

    #endregion // PartitionSerializerStoreDictionary

    #region PartitionService

    /// <summary>
    /// PartitionService implements no interface and has one static field as its only member.
    /// </summary>
    internal sealed class PartitionService
    {
        internal static readonly PartitionService dataPosition;
    }

    #endregion // PartitionService

    #region PartitionServiceStoreDictionary

    internal sealed class PartitionServiceStoreDictionary
    {
        protected internal static readonly PartitionServiceStoreDictionary dataPosition;
    }

    #endregion // PartitionServiceStoreDictionary

    #region PartitionSetStoreDictionary

    internal sealed class PartitionSetStoreDictionary
    {
        internal static readonly PartitionSetStoreDictionary dataPosition;
    }

    #endregion // PartitionSetStoreDictionary

    #region PartitionSettingsStoreDictionary

    internal sealed class PartitionSettingsStoreDictionary
    {
        internal static readonly PartitionSettingsStoreDictionary dataPosition;
    }

    #endregion // PartitionSettingsStoreDictionary

    #region PartitionSite

    internal sealed class PartitionSite
    {
        protected internal static readonly PartitionSite dataPosition;

        /// <summary>
        /// This follows the same pattern as Partition and PartitionScope: a second self-typed
        /// static field beside dataPosition, with no value given.
        /// </summary>
        internal static readonly PartitionSite category;
    }

    #endregion // PartitionSite

    #region PartitionSiteStoreDictionary

    internal sealed class PartitionSiteStoreDictionary
    {
        protected internal static readonly PartitionSiteStoreDictionary dataPosition;
    }

    #endregion // PartitionSiteStoreDictionary

    #region PartitionStackStoreDictionary

    internal sealed class PartitionStackStoreDictionary
    {
        internal static readonly PartitionStackStoreDictionary dataPosition;
    }

    #endregion // PartitionStackStoreDictionary

    #region PartitionStoreDictionary

    internal sealed class PartitionStoreDictionary
    {
        protected internal static readonly PartitionStoreDictionary dataPosition;
    }

    #endregion // PartitionStoreDictionary

    #region PartitionStreamResourceToken

    internal sealed class PartitionStreamResourceToken
    {
        protected internal static readonly PartitionStreamResourceToken dataPosition;
    }

    #endregion // PartitionStreamResourceToken

    #region PartitionStreamStoreDictionary

    internal sealed class PartitionStreamStoreDictionary
    {
        internal static readonly PartitionStreamStoreDictionary dataPosition;
    }

    #endregion // PartitionStreamStoreDictionary

    #region PartitionTableStoreDictionary

    internal sealed class PartitionTableStoreDictionary
    {
        internal static readonly PartitionTableStoreDictionary dataPosition;
    }

    #endregion // PartitionTableStoreDictionary

    #region PartitionToken

    /// <summary>
    /// PartitionToken holds no value, so instances differ only by object reference.
    /// </summary>
    internal sealed class PartitionToken
    {
        protected internal static readonly PartitionToken dataPosition;
    }

    #endregion // PartitionToken

    #region PartitionTokenStoreDictionary

    internal sealed class PartitionTokenStoreDictionary
    {
        internal static readonly PartitionTokenStoreDictionary dataPosition;
    }

    #endregion // PartitionTokenStoreDictionary

    #region PartitionTree

    /// <summary>
    /// PartitionTree has no nodes or children.
    /// </summary>
    internal sealed class PartitionTree
    {
        protected internal static readonly PartitionTree dataPosition;
    }

    #endregion // PartitionTree

    #region PartitionTreeStoreDictionary

    internal sealed class PartitionTreeStoreDictionary
    {
        protected internal static readonly PartitionTreeStoreDictionary dataPosition;
    }

    #endregion // PartitionTreeStoreDictionary

    #region PartitionTypeStoreDictionary

    internal sealed class PartitionTypeStoreDictionary
    {
        /// <summary>
        /// Like every field in this file, this is a separate static slot, and sharing a name with
        /// other classes' fields links nothing.
        /// </summary>
        internal static readonly PartitionTypeStoreDictionary dataPosition;
    }

    #endregion // PartitionTypeStoreDictionary
}
