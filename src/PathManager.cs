/*
 * Declares the Path family of internal sealed classes in AltaRio.Core, each with a static readonly
 * field named dataPosition whose type is the declaring class. PathList and PathScope also have a
 * second field of the same kind, named category. No field has an initializer and no class has a
 * static constructor, so each field here is null, and readonly keeps any code outside its own
 * class from assigning it. With no methods or instance fields, the types exchange no data and
 * impose no call order. They can only be named, instantiated empty through the implicit
 * constructor, or have their null fields read.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AltaRio.Core
{
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    using AltaRio.Core;

    #region PathAttributeStoreDictionary

    /// <summary>
    /// The class holds no attribute data and derives only from object.
    /// </summary>
    internal sealed class PathAttributeStoreDictionary
    {
        internal static readonly PathAttributeStoreDictionary dataPosition;
    }

    #endregion // PathAttributeStoreDictionary

    #region PathCollection

    /// <summary>
    /// PathCollection has no elements and declares no GetEnumerator or indexer.
    /// </summary>
    internal sealed class PathCollection
    {
        protected internal static readonly PathCollection dataPosition;
    }

    #endregion // PathCollection

    #region PathCollectionStoreDictionary

    internal sealed class PathCollectionStoreDictionary
    {
        internal static readonly PathCollectionStoreDictionary dataPosition;
    }

    #endregion // PathCollectionStoreDictionary

    #region PathContextStoreDictionary

    /// <summary>
    /// Each dataPosition is a separate static slot per class, so
    /// PathContextStoreDictionary.dataPosition is unrelated to any other class's field.
    /// </summary>
    internal sealed class PathContextStoreDictionary
    {
        protected internal static readonly PathContextStoreDictionary dataPosition;
    }

    #endregion // PathContextStoreDictionary

    #region PathConverterStoreDictionary

    internal sealed class PathConverterStoreDictionary
    {
        protected internal static readonly PathConverterStoreDictionary dataPosition;
    }

    #endregion // PathConverterStoreDictionary

    #region PathDesignerStoreDictionary

    internal sealed class PathDesignerStoreDictionary
    {
        internal static readonly PathDesignerStoreDictionary dataPosition;
    }

    #endregion // PathDesignerStoreDictionary

    #region PathDictionaryStoreDictionary

    internal sealed class PathDictionaryStoreDictionary
    {
        internal static readonly PathDictionaryStoreDictionary dataPosition;
    }

    #endregion // PathDictionaryStoreDictionary

    #region PathEditorStoreDictionary

    internal sealed class PathEditorStoreDictionary
    {
        internal static readonly PathEditorStoreDictionary dataPosition;
    }

    #endregion // PathEditorStoreDictionary

    #region PathEventArgs

    /// <summary>
    /// PathEventArgs does not derive from System.EventArgs and carries no event data.
    /// </summary>
    internal sealed class PathEventArgs
    {
        internal static readonly PathEventArgs dataPosition;
    }

    #endregion // PathEventArgs

    #region PathEventArgsStoreDictionary

    internal sealed class PathEventArgsStoreDictionary
    {
        internal static readonly PathEventArgsStoreDictionary dataPosition;
    }

    #endregion // PathEventArgsStoreDictionary

    #region PathFactoryStoreDictionary

    internal sealed class PathFactoryStoreDictionary
    {
        protected internal static readonly PathFactoryStoreDictionary dataPosition;
    }

    #endregion // PathFactoryStoreDictionary

    #region PathHelperStoreDictionary

    internal sealed class PathHelperStoreDictionary
    {
        protected internal static readonly PathHelperStoreDictionary dataPosition;
    }

    #endregion // PathHelperStoreDictionary

    #region PathInfoResourceToken

    /// <summary>
    /// new PathInfoResourceToken() is allowed in this assembly through the implicit parameterless
    /// constructor and returns an object with no state.
    /// </summary>
    internal sealed class PathInfoResourceToken
    {
        protected internal static readonly PathInfoResourceToken dataPosition;
    }

    #endregion // PathInfoResourceToken

    #region PathInfoStoreDictionary

    internal sealed class PathInfoStoreDictionary
    {
        protected internal static readonly PathInfoStoreDictionary dataPosition;
    }

    #endregion // PathInfoStoreDictionary

    #region PathInvokerStoreDictionary

    internal sealed class PathInvokerStoreDictionary
    {
        protected internal static readonly PathInvokerStoreDictionary dataPosition;
    }

    #endregion // PathInvokerStoreDictionary

    #region PathLayoutStoreDictionary

    internal sealed class PathLayoutStoreDictionary
    {
        protected internal static readonly PathLayoutStoreDictionary dataPosition;
    }

    #endregion // PathLayoutStoreDictionary

    #region PathList

    /// <summary>
    /// PathList is one of two classes in this file with two static fields, and neither field holds
    /// list items.
    /// </summary>
    internal sealed class PathList
    {
        /// <summary>
        /// The field is protected internal, but sealing removes every derived class, so this is the
        /// same reach as internal.
        /// </summary>
        protected internal static readonly PathList dataPosition;

        /// <summary>
        /// category is a distinct null slot, so PathList.category ?? x evaluates to x.
        /// </summary>
        internal static readonly PathList category;
    }

    #endregion // PathList

    #region PathListStoreDictionary

    internal sealed class PathListStoreDictionary
    {
        protected internal static readonly PathListStoreDictionary dataPosition;
    }

    #endregion // PathListStoreDictionary

    #region PathLoaderResourceToken

    internal sealed class PathLoaderResourceToken
    {
        internal static readonly PathLoaderResourceToken dataPosition;
    }

    #endregion // PathLoaderResourceToken

    #region PathLoaderStoreDictionary

    internal sealed class PathLoaderStoreDictionary
    {
        internal static readonly PathLoaderStoreDictionary dataPosition;
    }

    #endregion // PathLoaderStoreDictionary

    #region PathManager

    /// <summary>
    /// PathManager has no methods, only one static field.
    /// </summary>
    internal sealed class PathManager
    {
        protected internal static readonly PathManager dataPosition;
    }

    #endregion // PathManager

    #region PathManagerStoreDictionary

    internal sealed class PathManagerStoreDictionary
    {
        protected internal static readonly PathManagerStoreDictionary dataPosition;
    }

    #endregion // PathManagerStoreDictionary

    #region PathOptions

    /// <summary>
    /// PathOptions exposes no option values.
    /// </summary>
    internal sealed class PathOptions
    {
        internal static readonly PathOptions dataPosition;
    }

    #endregion // PathOptions

    #region PathOptionsStoreDictionary

    internal sealed class PathOptionsStoreDictionary
    {
        protected internal static readonly PathOptionsStoreDictionary dataPosition;
    }

    #endregion // PathOptionsStoreDictionary

    #region PathProviderResourceToken

    /// <summary>
    /// Because the field is readonly, only a static field initializer or static constructor inside
    /// PathProviderResourceToken can set it.
    /// </summary>
    internal sealed class PathProviderResourceToken
    {
        protected internal static readonly PathProviderResourceToken dataPosition;
    }

    #endregion // PathProviderResourceToken

    #region PathProviderStoreDictionary

    internal sealed class PathProviderStoreDictionary
    {
        protected internal static readonly PathProviderStoreDictionary dataPosition;
    }

    #endregion // PathProviderStoreDictionary

    #region PathQueue

    /// <summary>
    /// PathQueue offers no enqueue or dequeue.
    /// </summary>
    internal sealed class PathQueue
    {
        internal static readonly PathQueue dataPosition;
    }

    #endregion // PathQueue

    #region PathQueueStoreDictionary

    internal sealed class PathQueueStoreDictionary
    {
        protected internal static readonly PathQueueStoreDictionary dataPosition;
    }

    #endregion // PathQueueStoreDictionary

    #region PathResolver

    /// <summary>
    /// PathResolver has no resolve method and no state.
    /// </summary>
    internal sealed class PathResolver
    {
        protected internal static readonly PathResolver dataPosition;
    }

    #endregion // PathResolver

    #region PathResolverStoreDictionary

    internal sealed class PathResolverStoreDictionary
    {
        protected internal static readonly PathResolverStoreDictionary dataPosition;
    }

    #endregion // PathResolverStoreDictionary

    #region PathResourceToken

    internal sealed class PathResourceToken
    {
        protected internal static readonly PathResourceToken dataPosition;
    }

    #endregion // PathResourceToken

    #region PathScope

    /// <summary>
    /// PathScope has two static fields, and C# requires both to be read through the type name,
    /// never through an instance.
    /// </summary>
    internal sealed class PathScope
    {
        protected internal static readonly PathScope dataPosition;

        /// <summary>
        /// This field is plain internal beside a protected internal dataPosition. In this sealed
        /// class both reach the same callers.
        /// </summary>
        internal static readonly PathScope category;
    }

    #endregion // PathScope

    #region PathScopeStoreDictionary

    internal sealed class PathScopeStoreDictionary
    {
        protected internal static readonly PathScopeStoreDictionary dataPosition;
    }

    #endregion // PathScopeStoreDictionary

    #region PathSerializer

    /// <summary>
    /// With no instance members, a PathSerializer instance serializes as an empty JSON object under
    /// Json.NET's default settings.
    /// </summary>
    internal sealed class PathSerializer
    {
        internal static readonly PathSerializer dataPosition;
    }

    #endregion // PathSerializer

    #region PathSerializerStoreDictionary

    internal sealed class PathSerializerStoreDictionary
    {
        protected internal static readonly PathSerializerStoreDictionary dataPosition;
    }

    #endregion // PathSerializerStoreDictionary

    #region PathService

    /// <summary>
    /// PathService implements no interface.
    /// </summary>
    internal sealed class PathService
    {
        protected internal static readonly PathService dataPosition;
    }

    #endregion // PathService

    #region PathServiceStoreDictionary

    internal sealed class PathServiceStoreDictionary
    {
        protected internal static readonly PathServiceStoreDictionary dataPosition;
    }

    #endregion // PathServiceStoreDictionary

    #region PathSetResourceToken

    internal sealed class PathSetResourceToken
    {
        protected internal static readonly PathSetResourceToken dataPosition;
    }

    #endregion // PathSetResourceToken

    #region PathSetStoreDictionary

    internal sealed class PathSetStoreDictionary
    {
        internal static readonly PathSetStoreDictionary dataPosition;
    }

    #endregion // PathSetStoreDictionary

    #region PathSettings

    /// <summary>
    /// PathSettings keeps no setting values.
    /// </summary>
    internal sealed class PathSettings
    {
        internal static readonly PathSettings dataPosition;
    }

    #endregion // PathSettings

    #region PathSettingsStoreDictionary

    internal sealed class PathSettingsStoreDictionary
    {
        protected internal static readonly PathSettingsStoreDictionary dataPosition;
    }

    #endregion // PathSettingsStoreDictionary

    #region PathSiteStoreDictionary

    internal sealed class PathSiteStoreDictionary
    {
        protected internal static readonly PathSiteStoreDictionary dataPosition;
    }

    #endregion // PathSiteStoreDictionary

    #region PathStackStoreDictionary

    internal sealed class PathStackStoreDictionary
    {
        protected internal static readonly PathStackStoreDictionary dataPosition;
    }

    #endregion // PathStackStoreDictionary

    #region PathStoreDictionary

    internal sealed class PathStoreDictionary
    {
        protected internal static readonly PathStoreDictionary dataPosition;
    }

    #endregion // PathStoreDictionary

    #region PathStream

    /// <summary>
    /// PathStream does not derive from System.IO.Stream and has no read or write members.
    /// </summary>
    internal sealed class PathStream
    {
        internal static readonly PathStream dataPosition;
    }

    #endregion // PathStream

    #region PathStreamStoreDictionary

    internal sealed class PathStreamStoreDictionary
    {
        internal static readonly PathStreamStoreDictionary dataPosition;
    }

    #endregion // PathStreamStoreDictionary

    #region PathTableResourceToken

    internal sealed class PathTableResourceToken
    {
        protected internal static readonly PathTableResourceToken dataPosition;
    }

    #endregion // PathTableResourceToken

    #region PathTableStoreDictionary

    internal sealed class PathTableStoreDictionary
    {
        protected internal static readonly PathTableStoreDictionary dataPosition;
    }

    #endregion // PathTableStoreDictionary

    #region PathToken

    /// <summary>
    /// Two PathToken instances compare equal only if they are the same reference, since Equals is
    /// inherited from object.
    /// </summary>
    internal sealed class PathToken
    {
        internal static readonly PathToken dataPosition;
    }

    #endregion // PathToken

    #region PathTokenStoreDictionary

    internal sealed class PathTokenStoreDictionary
    {
        protected internal static readonly PathTokenStoreDictionary dataPosition;
    }

    #endregion // PathTokenStoreDictionary

    #region PathTree

    /// <summary>
    /// PathTree has no nodes or children.
    /// </summary>
    internal sealed class PathTree
    {
        protected internal static readonly PathTree dataPosition;
    }

    #endregion // PathTree

    #region PathTreeStoreDictionary

    internal sealed class PathTreeStoreDictionary
    {
        protected internal static readonly PathTreeStoreDictionary dataPosition;
    }

    #endregion // PathTreeStoreDictionary

    #region PathType

    /// <summary>
    /// PathType is unrelated to System.Type and holds no metadata.
    /// </summary>
    internal sealed class PathType
    {
        protected internal static readonly PathType dataPosition;
    }

    #endregion // PathType

    #region PathTypeStoreDictionary

    internal sealed class PathTypeStoreDictionary
    {
        /// <summary>
        /// The last class of the file declares its field plain internal, which for a sealed
        /// internal class matches protected internal.
        /// </summary>
        internal static readonly PathTypeStoreDictionary dataPosition;
    }

    #endregion // PathTypeStoreDictionary
}
