/*
 * Declares a long run of internal sealed classes in AltaRio.Core, and each has a single member: a
 * static readonly field named dataPosition whose type is the class that declares it. None of these
 * fields has an initializer and none of the classes has a static constructor, so each field keeps
 * the default value null. The classes have no methods or instance state, so no data or control
 * passes between them and no call order applies. Outside code can only name the types, create
 * empty instances, or read the null fields.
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

    #region PackageDesignerStoreDictionary

    /// <summary>
    /// It stores nothing and derives only from object. The class is neither partial nor abstract,
    /// so this body is its complete definition, and its one member is the field below.
    /// </summary>
    internal sealed class PackageDesignerStoreDictionary
    {
        /// <summary>
        /// Each class in this file has its own dataPosition field, and the shared name does not
        /// link them. Reading PackageDesignerStoreDictionary.dataPosition says nothing about any
        /// other class's field.
        /// </summary>
        protected internal static readonly PackageDesignerStoreDictionary dataPosition;
    }

    #endregion // PackageDesignerStoreDictionary

    #region PackageDictionaryResourceToken

    /// <summary>
    /// With no declared constructor, C# supplies a public parameterless one. Because the class is
    /// internal, new PackageDictionaryResourceToken() can be called anywhere in this assembly and
    /// gives an object with no state.
    /// </summary>
    internal sealed class PackageDictionaryResourceToken
    {
        /// <summary>
        /// The protected part of protected internal grants nothing here, because a sealed class can
        /// have no derived types. The field is reachable exactly where an internal field would be.
        /// </summary>
        protected internal static readonly PackageDictionaryResourceToken dataPosition;
    }

    #endregion // PackageDictionaryResourceToken

    #region PackageDictionaryStoreDictionary

    internal sealed class PackageDictionaryStoreDictionary
    {
        /// <summary>
        /// Because the field is readonly, only a static field initializer or a static constructor
        /// inside this class can set it, and an assignment from any other place is a compile error.
        /// </summary>
        protected internal static readonly PackageDictionaryStoreDictionary dataPosition;
    }

    #endregion // PackageDictionaryStoreDictionary

    #region PackageEventArgsResourceToken

    internal sealed class PackageEventArgsResourceToken
    {
        /// <summary>
        /// C# does not allow static members to be read through an instance. Code must write
        /// PackageEventArgsResourceToken.dataPosition through the type name, and chaining
        /// .dataPosition.dataPosition does not compile.
        /// </summary>
        protected internal static readonly PackageEventArgsResourceToken dataPosition;
    }

    #endregion // PackageEventArgsResourceToken

    #region PackageEventArgsStoreDictionary

    /// <summary>
    /// It does not derive from System.EventArgs, so it carries no event data and cannot be passed
    /// where an EventArgs parameter is declared.
    /// </summary>
    internal sealed class PackageEventArgsStoreDictionary
    {
        protected internal static readonly PackageEventArgsStoreDictionary dataPosition;
    }

    #endregion // PackageEventArgsStoreDictionary

    #region PackageHelperStoreDictionary

    internal sealed class PackageHelperStoreDictionary
    {
        protected internal static readonly PackageHelperStoreDictionary dataPosition;
    }

    #endregion // PackageHelperStoreDictionary

    #region PackageInfoStoreDictionary

    internal sealed class PackageInfoStoreDictionary
    {
        protected internal static readonly PackageInfoStoreDictionary dataPosition;
    }

    #endregion // PackageInfoStoreDictionary

    #region PackageInvokerResourceToken

    internal sealed class PackageInvokerResourceToken
    {
        protected internal static readonly PackageInvokerResourceToken dataPosition;
    }

    #endregion // PackageInvokerResourceToken

    #region PackageInvokerStoreDictionary

    internal sealed class PackageInvokerStoreDictionary
    {
        protected internal static readonly PackageInvokerStoreDictionary dataPosition;
    }

    #endregion // PackageInvokerStoreDictionary

    #region PackageLayout

    /// <summary>
    /// PackageLayout declares its field plain internal, unlike many of the classes around it. For a
    /// sealed internal class that reaches the same callers as protected internal.
    /// </summary>
    internal sealed class PackageLayout
    {
        /// <summary>
        /// Because the field holds no instance, a test such as PackageLayout.dataPosition is
        /// PackageLayout evaluates to false, and PackageLayout.dataPosition ?? fallback yields the
        /// fallback.
        /// </summary>
        internal static readonly PackageLayout dataPosition;
    }

    #endregion // PackageLayout

    #region PackageLayoutStoreDictionary

    internal sealed class PackageLayoutStoreDictionary
    {
        protected internal static readonly PackageLayoutStoreDictionary dataPosition;
    }

    #endregion // PackageLayoutStoreDictionary

    #region PackageList

    /// <summary>
    /// PackageList holds no elements, implements no collection interface and has no indexer or
    /// GetEnumerator of its own.
    /// </summary>
    internal sealed class PackageList
    {
        protected internal static readonly PackageList dataPosition;
    }

    #endregion // PackageList

    #region PackageListStoreDictionary

    internal sealed class PackageListStoreDictionary
    {
        internal static readonly PackageListStoreDictionary dataPosition;
    }

    #endregion // PackageListStoreDictionary

    #region PackageLoaderResourceToken

    internal sealed class PackageLoaderResourceToken
    {
        internal static readonly PackageLoaderResourceToken dataPosition;
    }

    #endregion // PackageLoaderResourceToken

    #region PackageLoaderStoreDictionary

    internal sealed class PackageLoaderStoreDictionary
    {
        internal static readonly PackageLoaderStoreDictionary dataPosition;
    }

    #endregion // PackageLoaderStoreDictionary

    #region PackageManagerStoreDictionary

    internal sealed class PackageManagerStoreDictionary
    {
        protected internal static readonly PackageManagerStoreDictionary dataPosition;
    }

    #endregion // PackageManagerStoreDictionary

    #region PackageOptionsStoreDictionary

    internal sealed class PackageOptionsStoreDictionary
    {
        protected internal static readonly PackageOptionsStoreDictionary dataPosition;
    }

    #endregion // PackageOptionsStoreDictionary

    #region PackageProviderStoreDictionary

    internal sealed class PackageProviderStoreDictionary
    {
        internal static readonly PackageProviderStoreDictionary dataPosition;
    }

    #endregion // PackageProviderStoreDictionary

    #region PackageQueueStoreDictionary

    internal sealed class PackageQueueStoreDictionary
    {
        protected internal static readonly PackageQueueStoreDictionary dataPosition;
    }

    #endregion // PackageQueueStoreDictionary

    #region PackageResolverResourceToken

    internal sealed class PackageResolverResourceToken
    {
        internal static readonly PackageResolverResourceToken dataPosition;
    }

    #endregion // PackageResolverResourceToken

    #region PackageResolverStoreDictionary

    internal sealed class PackageResolverStoreDictionary
    {
        protected internal static readonly PackageResolverStoreDictionary dataPosition;
    }

    #endregion // PackageResolverStoreDictionary

    #region PackageScopeStoreDictionary

    internal sealed class PackageScopeStoreDictionary
    {
        protected internal static readonly PackageScopeStoreDictionary dataPosition;
    }

    #endregion // PackageScopeStoreDictionary

    #region PackageSerializer

    /// <summary>
    /// PackageSerializer has no instance members, and Json.NET's default settings ignore static
    /// fields, so serializing an instance with JsonConvert produces an empty JSON object.
    /// </summary>
    internal sealed class PackageSerializer
    {
        protected internal static readonly PackageSerializer dataPosition;
    }

    #endregion // PackageSerializer

    #region PackageSerializerStoreDictionary

    internal sealed class PackageSerializerStoreDictionary
    {
        protected internal static readonly PackageSerializerStoreDictionary dataPosition;
    }

    #endregion // PackageSerializerStoreDictionary

    #region PackageServiceStoreDictionary

    internal sealed class PackageServiceStoreDictionary
    {
        protected internal static readonly PackageServiceStoreDictionary dataPosition;
    }

    #endregion // PackageServiceStoreDictionary

    #region PackageSetResourceToken

    internal sealed class PackageSetResourceToken
    {
        internal static readonly PackageSetResourceToken dataPosition;
    }

    #endregion // PackageSetResourceToken

    #region PackageSetStoreDictionary

    internal sealed class PackageSetStoreDictionary
    {
        internal static readonly PackageSetStoreDictionary dataPosition;
    }

    #endregion // PackageSetStoreDictionary

    #region PackageSettings

    /// <summary>
    /// PackageSettings keeps no setting values, so an instance made with new has nothing to read or
    /// change.
    /// </summary>
    internal sealed class PackageSettings
    {
        internal static readonly PackageSettings dataPosition;
    }

    #endregion // PackageSettings

    #region PackageSettingsStoreDictionary

    internal sealed class PackageSettingsStoreDictionary
    {
        internal static readonly PackageSettingsStoreDictionary dataPosition;
    }

    #endregion // PackageSettingsStoreDictionary

    #region PackageSiteResourceToken

    internal sealed class PackageSiteResourceToken
    {
        protected internal static readonly PackageSiteResourceToken dataPosition;
    }

    #endregion // PackageSiteResourceToken

    #region PackageSiteStoreDictionary

    internal sealed class PackageSiteStoreDictionary
    {
        protected internal static readonly PackageSiteStoreDictionary dataPosition;
    }

    #endregion // PackageSiteStoreDictionary

    #region PackageStackStoreDictionary

    internal sealed class PackageStackStoreDictionary
    {
        internal static readonly PackageStackStoreDictionary dataPosition;
    }

    #endregion // PackageStackStoreDictionary

    #region PackageStoreDictionary

    internal sealed class PackageStoreDictionary
    {
        protected internal static readonly PackageStoreDictionary dataPosition;
    }

    #endregion // PackageStoreDictionary

    #region PackageStreamStoreDictionary

    internal sealed class PackageStreamStoreDictionary
    {
        protected internal static readonly PackageStreamStoreDictionary dataPosition;
    }

    #endregion // PackageStreamStoreDictionary

    #region PackageTable

    /// <summary>
    /// PackageTable has no rows, columns or indexer. Equals and GetHashCode are inherited from
    /// object, so two instances are equal only when they are the same reference.
    /// </summary>
    internal sealed class PackageTable
    {
        internal static readonly PackageTable dataPosition;
    }

    #endregion // PackageTable

    #region PackageTableStoreDictionary

    internal sealed class PackageTableStoreDictionary
    {
        protected internal static readonly PackageTableStoreDictionary dataPosition;
    }

    #endregion // PackageTableStoreDictionary

    #region PackageTokenResourceToken

    internal sealed class PackageTokenResourceToken
    {
        internal static readonly PackageTokenResourceToken dataPosition;
    }

    #endregion // PackageTokenResourceToken

    #region PackageTokenStoreDictionary

    internal sealed class PackageTokenStoreDictionary
    {
        internal static readonly PackageTokenStoreDictionary dataPosition;
    }

    #endregion // PackageTokenStoreDictionary

    #region PackageTreeStoreDictionary

    internal sealed class PackageTreeStoreDictionary
    {
        internal static readonly PackageTreeStoreDictionary dataPosition;
    }

    #endregion // PackageTreeStoreDictionary

    #region PackageType

    /// <summary>
    /// PackageType carries no type metadata and is unrelated to System.Type. Getting the runtime
    /// type of a value still takes typeof or GetType.
    /// </summary>
    internal sealed class PackageType
    {
        protected internal static readonly PackageType dataPosition;
    }

    #endregion // PackageType

    #region PackageTypeStoreDictionary

    internal sealed class PackageTypeStoreDictionary
    {
        protected internal static readonly PackageTypeStoreDictionary dataPosition;
    }

    #endregion // PackageTypeStoreDictionary
}
