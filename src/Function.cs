/*
 * Declares a flat set of internal sealed classes in AltaRio.Core, grouped by the name prefixes
 * Method, Network, Node, Options, Outline and Package, none of which has instance fields, methods
 * or declared constructors. Every class has a static readonly field named dataPosition whose type
 * is the class itself, and a few add a second field of the same kind named category. Each of these
 * fields is initialized with default, which for a class type is null, and no class assigns it
 * again, so every field reads as null. The classes do not reference one another, no call order is
 * needed, and the only state in the file is these per-class static fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;


namespace AltaRio.Core
{
    /// <summary>
    /// The class is sealed, so no type can derive from it and the protected half of the protected
    /// internal modifier below grants nothing extra; in practice the field can be read anywhere in
    /// the assembly, exactly as if it were marked internal.
    /// </summary>
    internal sealed class MethodDictionaryStoreDictionary
    {
        /// <summary>
        /// Reading this field yields null. Dereferencing it, as in
        /// MethodDictionaryStoreDictionary.dataPosition.GetHashCode(), throws
        /// NullReferenceException, so callers must check for null before touching any member
        /// through it.
        /// </summary>
        protected internal static readonly
    MethodDictionaryStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// No constructor is declared, so C# supplies a parameterless one. Calling new MethodEditor()
    /// is the only way to get a non-null MethodEditor, and that object carries nothing beyond what
    /// it inherits from object.
    /// </summary>
    internal sealed class MethodEditor
    {
        /// <summary>
        /// Because the field is static readonly, C# only lets it be assigned in this initializer or
        /// in a static constructor of MethodEditor. An assignment anywhere else fails to compile,
        /// so the null set here is the value that code reading the field gets.
        /// </summary>
        internal static readonly
    MethodEditor
    dataPosition = default;
    }

    internal sealed class MethodEditorStoreDictionary
    {
        internal static readonly
    MethodEditorStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// Static members are reached only through the type name.
    /// MethodEventArgsStoreDictionary.dataPosition compiles, but reading dataPosition through an
    /// instance reference is rejected by the compiler.
    /// </summary>
    internal sealed class MethodEventArgsStoreDictionary
    {
        protected internal static readonly
    MethodEventArgsStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// MethodFactory overrides nothing it inherits. For example, new MethodFactory().ToString()
    /// falls back to object.ToString and returns "AltaRio.Core.MethodFactory", the full type name.
    /// </summary>
    internal sealed class MethodFactory
    {
        /// <summary>
        /// Typing a static field as its own declaring class is legal. With default as the
        /// initializer, no MethodFactory object is created when the type initializes.
        /// </summary>
        protected internal static readonly
    MethodFactory
    dataPosition = default;
    }

    internal sealed class MethodFactoryStoreDictionary
    {
        protected internal static readonly
    MethodFactoryStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// MethodHelper declares two independent static fields of its own type, dataPosition and
    /// category. ReferenceEquals(MethodHelper.dataPosition, MethodHelper.category) returns true
    /// only because both hold null, not because they share storage.
    /// </summary>
    internal sealed class MethodHelper
    {
        /// <summary>
        /// This field is marked protected internal while category below is internal. Since the
        /// class is sealed, both have the same effective reach across the assembly.
        /// </summary>
        protected internal static readonly
    MethodHelper dataPosition = default;
        /// <summary>
        /// Static field initializers run in the order they appear in the class, so category is set
        /// after dataPosition. With both set to default, that order has no observable effect.
        /// </summary>
        internal static readonly
    MethodHelper category = default;
    }

    internal sealed class MethodHelperStoreDictionary
    {
        protected internal static readonly
    MethodHelperStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodInfoStoreDictionary
    {
        internal static readonly
    MethodInfoStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// The expression MethodInvoker.dataPosition ?? new MethodInvoker() takes its right-hand side
    /// on every evaluation, because the field is null. Each evaluation therefore builds a fresh,
    /// separate instance rather than reusing one.
    /// </summary>
    internal sealed class MethodInvoker
    {
        internal static readonly
    MethodInvoker
    dataPosition = default;
    }

    internal sealed class MethodInvokerStoreDictionary
    {
        protected internal static readonly
    MethodInvokerStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodLayoutStoreDictionary
    {
        /// <summary>
        /// The statement lock (MethodLayoutStoreDictionary.dataPosition) throws
        /// ArgumentNullException, because Monitor.Enter rejects a null argument. This field cannot
        /// serve as a lock object while it holds default.
        /// </summary>
        protected internal static readonly
    MethodLayoutStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodList
    {
        internal static readonly
    MethodList
    dataPosition = default;
    }

    internal sealed class MethodListStoreDictionary
    {
        protected internal static readonly
    MethodListStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// MethodLoader inherits reference equality from object and overrides neither Equals nor the ==
    /// operator. As a result, two separate new MethodLoader() instances compare unequal under both.
    /// </summary>
    internal sealed class MethodLoader
    {
        protected internal static readonly
    MethodLoader
    dataPosition = default;
    }

    internal sealed class MethodLoaderStoreDictionary
    {
        protected internal static readonly
    MethodLoaderStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodManagerStoreDictionary
    {
        protected internal static readonly
    MethodManagerStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodOptionsStoreDictionary
    {
        protected internal static readonly
    MethodOptionsStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodProvider
    {
        /// <summary>
        /// The expression nameof(MethodProvider.dataPosition) evaluates to the string
        /// "dataPosition" at compile time, whatever the field holds. Renaming the field therefore
        /// changes that string at every use.
        /// </summary>
        protected internal static readonly
    MethodProvider
    dataPosition = default;
    }

    internal sealed class MethodProviderStoreDictionary
    {
        protected internal static readonly
    MethodProviderStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodQueueStoreDictionary
    {
        protected internal static readonly
    MethodQueueStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodResolverStoreDictionary
    {
        internal static readonly
    MethodResolverStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodScope
    {
        /// <summary>
        /// The test MethodScope.dataPosition is MethodScope evaluates to false. A type pattern
        /// never matches null, even when the declared type of the field is MethodScope itself.
        /// </summary>
        internal static readonly
    MethodScope
    dataPosition = default;
    }

    internal sealed class MethodScopeStoreDictionary
    {
        internal static readonly
    MethodScopeStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// MethodSerializerStoreDictionary reverses the modifier pairing seen in MethodHelper: here
    /// dataPosition is internal and category is protected internal. In a sealed class, both can
    /// still be read from the whole assembly.
    /// </summary>
    internal sealed class MethodSerializerStoreDictionary
    {
        /// <summary>
        /// Initialized first, in textual order, and set to null.
        /// </summary>
        internal static readonly
    MethodSerializerStoreDictionary dataPosition = default;
        /// <summary>
        /// The category field is distinct from dataPosition. Assigning one, which only a static
        /// constructor of this class could do, would leave the other at null.
        /// </summary>
        protected internal static readonly
    MethodSerializerStoreDictionary category = default;
    }

    internal sealed class MethodServiceStoreDictionary
    {
        protected internal static readonly
    MethodServiceStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodSet
    {
        protected internal static readonly
    MethodSet
    dataPosition = default;
    }

    internal sealed class MethodSetStoreDictionary
    {
        protected internal static readonly
    MethodSetStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// Calling MethodSettings.dataPosition.GetType() throws NullReferenceException rather than
    /// returning typeof(MethodSettings). The runtime type can only be read from a non-null
    /// instance.
    /// </summary>
    internal sealed class MethodSettings
    {
        protected internal static readonly
    MethodSettings
    dataPosition = default;
    }

    internal sealed class MethodSettingsStoreDictionary
    {
        protected internal static readonly
    MethodSettingsStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodSite
    {
        protected internal static readonly
    MethodSite
    dataPosition = default;
    }

    internal sealed class MethodSiteStoreDictionary
    {
        internal static readonly
    MethodSiteStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodStackStoreDictionary
    {
        protected internal static readonly
    MethodStackStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodStoreDictionary
    {
        internal static readonly
    MethodStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodStreamStoreDictionary
    {
        protected internal static readonly
    MethodStreamStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// Despite the ResourceToken suffix, MethodTableResourceToken holds no resource name, key or
    /// data. Its only member is the null static field, the same as the StoreDictionary classes.
    /// </summary>
    internal sealed class MethodTableResourceToken
    {
        protected internal static readonly
    MethodTableResourceToken
    dataPosition = default;
    }

    internal sealed class MethodTableStoreDictionary
    {
        internal static readonly
    MethodTableStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// For reflection, internal and protected internal fields count as non-public.
    /// typeof(MethodToken).GetField("dataPosition", BindingFlags.Static | BindingFlags.NonPublic)
    /// finds this field, while a lookup using BindingFlags.Public returns null.
    /// </summary>
    internal sealed class MethodToken
    {
        protected internal static readonly
    MethodToken
    dataPosition = default;
    }

    internal sealed class MethodTokenStoreDictionary
    {
        protected internal static readonly
    MethodTokenStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodTree
    {
        internal static readonly
    MethodTree
    dataPosition = default;
    }

    internal sealed class MethodTreeStoreDictionary
    {
        protected internal static readonly
    MethodTreeStoreDictionary
    dataPosition = default;
    }

    internal sealed class MethodType
    {
        internal static readonly
    MethodType
    dataPosition = default;
    }

    internal sealed class MethodTypeStoreDictionary
    {
        internal static readonly
    MethodTypeStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// The Network group starts here. Network is a plain class in AltaRio.Core, and its body holds
    /// only the null static field.
    /// </summary>
    internal sealed class Network
    {
        protected internal static readonly
    Network
    dataPosition = default;
    }

    internal sealed class NetworkAttributeResourceToken
    {
        /// <summary>
        /// This field, like the others in the file, is set to null by default. Writing = null
        /// instead would compile to the same value for this reference type.
        /// </summary>
        protected internal static readonly
    NetworkAttributeResourceToken
    dataPosition = default;
    }

    internal sealed class NetworkAttributeStoreDictionary
    {
        internal static readonly
    NetworkAttributeStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkCollection
    {
        internal static readonly
    NetworkCollection
    dataPosition = default;
    }

    internal sealed class NetworkCollectionStoreDictionary
    {
        protected internal static readonly
    NetworkCollectionStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkContextStoreDictionary
    {
        protected internal static readonly
    NetworkContextStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkConverter
    {
        /// <summary>
        /// NetworkConverter.dataPosition?.GetHashCode() returns a null int? instead of throwing,
        /// because the null-conditional operator stops at the null field before it calls the
        /// method.
        /// </summary>
        internal static readonly
    NetworkConverter
    dataPosition = default;
    }

    internal sealed class NetworkConverterStoreDictionary
    {
        protected internal static readonly
    NetworkConverterStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkDesigner
    {
        internal static readonly
    NetworkDesigner
    dataPosition = default;
    }

    internal sealed class NetworkDesignerStoreDictionary
    {
        protected internal static readonly
    NetworkDesignerStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkDictionary
    {
        internal static readonly
    NetworkDictionary
    dataPosition = default;
    }

    internal sealed class NetworkDictionaryStoreDictionary
    {
        protected internal static readonly
    NetworkDictionaryStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkEditorStoreDictionary
    {
        internal static readonly
    NetworkEditorStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// NetworkEventArgs lists no base class, so its base is object rather than System.EventArgs. It
    /// cannot be passed where an EventArgs parameter is expected, for example to a standard
    /// EventHandler.
    /// </summary>
    internal sealed class NetworkEventArgs
    {
        internal static readonly
    NetworkEventArgs
    dataPosition = default;
    }

    internal sealed class NetworkEventArgsStoreDictionary
    {
        internal static readonly
    NetworkEventArgsStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// NetworkFactoryResourceToken is the third class with two self-typed fields. As in
    /// MethodHelper, dataPosition is protected internal and category is internal, and both read as
    /// null.
    /// </summary>
    internal sealed class NetworkFactoryResourceToken
    {
        /// <summary>
        /// Initialized in textual order before category, to null.
        /// </summary>
        protected internal static readonly
    NetworkFactoryResourceToken dataPosition = default;
        /// <summary>
        /// The category field is its own storage slot, separate from dataPosition, even though both
        /// hold the same null.
        /// </summary>
        internal static readonly
    NetworkFactoryResourceToken category = default;
    }

    internal sealed class NetworkFactoryStoreDictionary
    {
        internal static readonly
    NetworkFactoryStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkHelper
    {
        internal static readonly
    NetworkHelper
    dataPosition = default;
    }

    internal sealed class NetworkHelperStoreDictionary
    {
        protected internal static readonly
    NetworkHelperStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkInfoStoreDictionary
    {
        protected internal static readonly
    NetworkInfoStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkInvokerStoreDictionary
    {
        internal static readonly
    NetworkInvokerStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkLayoutStoreDictionary
    {
        protected internal static readonly
    NetworkLayoutStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkListStoreDictionary
    {
        protected internal static readonly
    NetworkListStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkLoaderStoreDictionary
    {
        internal static readonly
    NetworkLoaderStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkManager
    {
        /// <summary>
        /// A static field initializer runs before the class's static fields are first used. Since
        /// the value here is null, that first access does not construct anything.
        /// </summary>
        internal static readonly
    NetworkManager
    dataPosition = default;
    }

    internal sealed class NetworkManagerStoreDictionary
    {
        internal static readonly
    NetworkManagerStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkOptionsResourceToken
    {
        internal static readonly
    NetworkOptionsResourceToken
    dataPosition = default;
    }

    internal sealed class NetworkOptionsStoreDictionary
    {
        protected internal static readonly
    NetworkOptionsStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkProviderStoreDictionary
    {
        internal static readonly
    NetworkProviderStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkQueue
    {
        /// <summary>
        /// NetworkQueue has no item storage and implements no collection interface. It cannot be
        /// enumerated, counted or passed where IEnumerable is expected, and it offers no enqueue or
        /// dequeue.
        /// </summary>
        protected internal static readonly
    NetworkQueue
    dataPosition = default;
    }

    internal sealed class NetworkQueueStoreDictionary
    {
        protected internal static readonly
    NetworkQueueStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkResolverResourceToken
    {
        protected internal static readonly
    NetworkResolverResourceToken
    dataPosition = default;
    }

    internal sealed class NetworkResolverStoreDictionary
    {
        protected internal static readonly
    NetworkResolverStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkScope
    {
        internal static readonly
    NetworkScope
    dataPosition = default;
    }

    internal sealed class NetworkScopeStoreDictionary
    {
        protected internal static readonly
    NetworkScopeStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkSerializer
    {
        protected internal static readonly
    NetworkSerializer
    dataPosition = default;
    }

    internal sealed class NetworkSerializerStoreDictionary
    {
        protected internal static readonly
    NetworkSerializerStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkService
    {
        internal static readonly
    NetworkService
    dataPosition = default;
    }

    internal sealed class NetworkServiceStoreDictionary
    {
        internal static readonly
    NetworkServiceStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkSet
    {
        protected internal static readonly
    NetworkSet
    dataPosition = default;
    }

    internal sealed class NetworkSetStoreDictionary
    {
        protected internal static readonly
    NetworkSetStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkSettings
    {
        /// <summary>
        /// Only this class can write the readonly field, because no derived class can exist. Code
        /// elsewhere in the assembly can read NetworkSettings.dataPosition but cannot change it.
        /// </summary>
        protected internal static readonly
    NetworkSettings
    dataPosition = default;
    }

    internal sealed class NetworkSettingsStoreDictionary
    {
        protected internal static readonly
    NetworkSettingsStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkSiteStoreDictionary
    {
        protected internal static readonly
    NetworkSiteStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkStack
    {
        internal static readonly
    NetworkStack
    dataPosition = default;
    }

    internal sealed class NetworkStackStoreDictionary
    {
        protected internal static readonly
    NetworkStackStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkStoreDictionary
    {
        protected internal static readonly
    NetworkStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkStreamStoreDictionary
    {
        protected internal static readonly
    NetworkStreamStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkTableStoreDictionary
    {
        protected internal static readonly
    NetworkTableStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkTokenStoreDictionary
    {
        protected internal static readonly
    NetworkTokenStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkTreeStoreDictionary
    {
        protected internal static readonly
    NetworkTreeStoreDictionary
    dataPosition = default;
    }

    internal sealed class NetworkType
    {
        protected internal static readonly
    NetworkType
    dataPosition = default;
    }

    internal sealed class NetworkTypeStoreDictionary
    {
        protected internal static readonly
    NetworkTypeStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// The Node group follows the same pattern as the groups before it: one static readonly
    /// self-typed field per class, set to null.
    /// </summary>
    internal sealed class Node
    {
        protected internal static readonly
    Node
    dataPosition = default;
    }

    /// <summary>
    /// NodeAttribute does not derive from System.Attribute. Despite its name, writing
    /// [NodeAttribute] or [Node] on a declaration is rejected by the compiler, because only
    /// attribute classes may appear in an attribute section.
    /// </summary>
    internal sealed class NodeAttribute
    {
        protected internal static readonly
    NodeAttribute
    dataPosition = default;
    }

    internal sealed class NodeAttributeStoreDictionary
    {
        protected internal static readonly
    NodeAttributeStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeCollection
    {
        protected internal static readonly
    NodeCollection
    dataPosition = default;
    }

    internal sealed class NodeCollectionStoreDictionary
    {
        protected internal static readonly
    NodeCollectionStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeContextStoreDictionary
    {
        protected internal static readonly
    NodeContextStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeConverter
    {
        /// <summary>
        /// A comparison such as NodeConverter.dataPosition == null is true. The class defines no ==
        /// operator, so this is a plain reference comparison against null.
        /// </summary>
        internal static readonly
    NodeConverter
    dataPosition = default;
    }

    internal sealed class NodeConverterStoreDictionary
    {
        protected internal static readonly
    NodeConverterStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeDesignerResourceToken
    {
        protected internal static readonly
    NodeDesignerResourceToken
    dataPosition = default;
    }

    internal sealed class NodeDesignerStoreDictionary
    {
        protected internal static readonly
    NodeDesignerStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeDictionaryStoreDictionary
    {
        internal static readonly
    NodeDictionaryStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeEditorStoreDictionary
    {
        internal static readonly
    NodeEditorStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeEventArgs
    {
        protected internal static readonly
    NodeEventArgs
    dataPosition = default;
    }

    internal sealed class NodeEventArgsStoreDictionary
    {
        protected internal static readonly
    NodeEventArgsStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeFactoryStoreDictionary
    {
        protected internal static readonly
    NodeFactoryStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeHelper
    {
        protected internal static readonly
    NodeHelper
    dataPosition = default;
    }

    internal sealed class NodeHelperStoreDictionary
    {
        protected internal static readonly
    NodeHelperStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeInfoStoreDictionary
    {
        internal static readonly
    NodeInfoStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeInvokerStoreDictionary
    {
        internal static readonly
    NodeInvokerStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeLayout
    {
        internal static readonly
    NodeLayout
    dataPosition = default;
    }

    internal sealed class NodeLayoutStoreDictionary
    {
        protected internal static readonly
    NodeLayoutStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeList
    {
        protected internal static readonly
    NodeList
    dataPosition = default;
    }

    internal sealed class NodeListStoreDictionary
    {
        protected internal static readonly
    NodeListStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeLoaderStoreDictionary
    {
        internal static readonly
    NodeLoaderStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeManagerStoreDictionary
    {
        protected internal static readonly
    NodeManagerStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// NodeOptions pairs a protected internal dataPosition with an internal category. Both are null
    /// and neither depends on the other.
    /// </summary>
    internal sealed class NodeOptions
    {
        /// <summary>
        /// Set first, in textual order, to null.
        /// </summary>
        protected internal static readonly
    NodeOptions dataPosition = default;
        /// <summary>
        /// The category field is a separate null slot. Reading it never yields the same object as
        /// dataPosition unless both are null, as they are here.
        /// </summary>
        internal static readonly
    NodeOptions category = default;
    }

    internal sealed class NodeOptionsStoreDictionary
    {
        protected internal static readonly
    NodeOptionsStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeProvider
    {
        internal static readonly
    NodeProvider
    dataPosition = default;
    }

    internal sealed class NodeProviderStoreDictionary
    {
        protected internal static readonly
    NodeProviderStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeQueueStoreDictionary
    {
        internal static readonly
    NodeQueueStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeResolver
    {
        protected internal static readonly
    NodeResolver
    dataPosition = default;
    }

    internal sealed class NodeResolverStoreDictionary
    {
        internal static readonly
    NodeResolverStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeScopeStoreDictionary
    {
        internal static readonly
    NodeScopeStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeSerializerStoreDictionary
    {
        internal static readonly
    NodeSerializerStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeServiceStoreDictionary
    {
        /// <summary>
        /// In NodeServiceStoreDictionary the dataPosition field is protected internal. Because the
        /// class is sealed, that gives the same assembly-wide read access as the internal category
        /// field below.
        /// </summary>
        protected internal static readonly
    NodeServiceStoreDictionary dataPosition = default;
        /// <summary>
        /// Second self-typed static field in this class, also null.
        /// </summary>
        internal static readonly
    NodeServiceStoreDictionary category = default;
    }

    internal sealed class NodeSetStoreDictionary
    {
        internal static readonly
    NodeSetStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeSettings
    {
        protected internal static readonly
    NodeSettings
    dataPosition = default;
    }

    internal sealed class NodeSettingsStoreDictionary
    {
        protected internal static readonly
    NodeSettingsStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeSite
    {
        internal static readonly
    NodeSite
    dataPosition = default;
    }

    internal sealed class NodeSiteStoreDictionary
    {
        internal static readonly
    NodeSiteStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeStack
    {
        internal static readonly
    NodeStack
    dataPosition = default;
    }

    internal sealed class NodeStackStoreDictionary
    {
        protected internal static readonly
    NodeStackStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeStoreDictionary
    {
        protected internal static readonly
    NodeStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeStream
    {
        internal static readonly
    NodeStream
    dataPosition = default;
    }

    internal sealed class NodeStreamStoreDictionary
    {
        protected internal static readonly
    NodeStreamStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeTable
    {
        internal static readonly
    NodeTable
    dataPosition = default;
    }

    internal sealed class NodeTableStoreDictionary
    {
        protected internal static readonly
    NodeTableStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeTokenStoreDictionary
    {
        internal static readonly
    NodeTokenStoreDictionary
    dataPosition = default;
    }

    internal sealed class NodeTree
    {
        internal static readonly
    NodeTree
    dataPosition = default;
    }

    internal sealed class NodeTreeStoreDictionary
    {
        internal static readonly
    NodeTreeStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// NodeTypeStoreDictionary uses the reversed pairing, as in MethodSerializerStoreDictionary:
    /// dataPosition is internal and category is protected internal.
    /// </summary>
    internal sealed class NodeTypeStoreDictionary
    {
        /// <summary>
        /// Initialized before category and left null.
        /// </summary>
        internal static readonly
    NodeTypeStoreDictionary dataPosition = default;
        /// <summary>
        /// Also null. Code that needs a non-null value from either field has to construct the class
        /// itself.
        /// </summary>
        protected internal static readonly
    NodeTypeStoreDictionary category = default;
    }

    internal sealed class OptionsAttributeStoreDictionary
    {
        internal static readonly
    OptionsAttributeStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsCollectionStoreDictionary
    {
        protected internal static readonly
    OptionsCollectionStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsContextStoreDictionary
    {
        protected internal static readonly
    OptionsContextStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsConverter
    {
        internal static readonly
    OptionsConverter
    dataPosition = default;
    }

    internal sealed class OptionsConverterStoreDictionary
    {
        internal static readonly
    OptionsConverterStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsDesigner
    {
        /// <summary>
        /// OptionsDesigner carries two fields: dataPosition, which is protected internal, and
        /// category, which is internal. They are set in that order and both hold null.
        /// </summary>
        protected internal static readonly
    OptionsDesigner dataPosition = default;
        /// <summary>
        /// Independent of dataPosition. Neither field is derived from the other.
        /// </summary>
        internal static readonly
    OptionsDesigner category = default;
    }

    internal sealed class OptionsDesignerStoreDictionary
    {
        protected internal static readonly
    OptionsDesignerStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsDictionary
    {
        protected internal static readonly
    OptionsDictionary
    dataPosition = default;
    }

    internal sealed class OptionsDictionaryStoreDictionary
    {
        internal static readonly
    OptionsDictionaryStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsEditorStoreDictionary
    {
        internal static readonly
    OptionsEditorStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsEventArgsResourceToken
    {
        protected internal static readonly
    OptionsEventArgsResourceToken
    dataPosition = default;
    }

    internal sealed class OptionsEventArgsStoreDictionary
    {
        internal static readonly
    OptionsEventArgsStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsFactoryStoreDictionary
    {
        protected internal static readonly
    OptionsFactoryStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsHelper
    {
        protected internal static readonly
    OptionsHelper
    dataPosition = default;
    }

    internal sealed class OptionsHelperStoreDictionary
    {
        protected internal static readonly
    OptionsHelperStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsInfoResourceToken
    {
        protected internal static readonly
    OptionsInfoResourceToken
    dataPosition = default;
    }

    internal sealed class OptionsInfoStoreDictionary
    {
        internal static readonly
    OptionsInfoStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsInvokerStoreDictionary
    {
        internal static readonly
    OptionsInvokerStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsLayout
    {
        internal static readonly
    OptionsLayout
    dataPosition = default;
    }

    internal sealed class OptionsLayoutStoreDictionary
    {
        protected internal static readonly
    OptionsLayoutStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsList
    {
        protected internal static readonly
    OptionsList
    dataPosition = default;
    }

    internal sealed class OptionsListStoreDictionary
    {
        internal static readonly
    OptionsListStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsLoader
    {
        internal static readonly
    OptionsLoader
    dataPosition = default;
    }

    internal sealed class OptionsLoaderStoreDictionary
    {
        protected internal static readonly
    OptionsLoaderStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsManager
    {
        protected internal static readonly
    OptionsManager
    dataPosition = default;
    }

    internal sealed class OptionsManagerStoreDictionary
    {
        protected internal static readonly
    OptionsManagerStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// The doubled prefix is part of the class name as written. OptionsOptionsStoreDictionary is a
    /// distinct type from OptionsStoreDictionary further down, and its field cannot be compared
    /// with that class's field using ==, since the two types are unrelated.
    /// </summary>
    internal sealed class OptionsOptionsStoreDictionary
    {
        protected internal static readonly
    OptionsOptionsStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsProviderResourceToken
    {
        internal static readonly
    OptionsProviderResourceToken
    dataPosition = default;
    }

    internal sealed class OptionsProviderStoreDictionary
    {
        internal static readonly
    OptionsProviderStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsQueueResourceToken
    {
        protected internal static readonly
    OptionsQueueResourceToken
    dataPosition = default;
    }

    internal sealed class OptionsQueueStoreDictionary
    {
        protected internal static readonly
    OptionsQueueStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsResolver
    {
        /// <summary>
        /// OptionsResolver has no methods, so it resolves nothing itself. Reading its field gives
        /// null, and an instance gains only the members inherited from object.
        /// </summary>
        internal static readonly
    OptionsResolver
    dataPosition = default;
    }

    internal sealed class OptionsResolverStoreDictionary
    {
        protected internal static readonly
    OptionsResolverStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsResourceToken
    {
        internal static readonly
    OptionsResourceToken
    dataPosition = default;
    }

    internal sealed class OptionsScopeStoreDictionary
    {
        internal static readonly
    OptionsScopeStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsSerializerStoreDictionary
    {
        internal static readonly
    OptionsSerializerStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsServiceStoreDictionary
    {
        internal static readonly
    OptionsServiceStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsSet
    {
        protected internal static readonly
    OptionsSet
    dataPosition = default;
    }

    internal sealed class OptionsSetStoreDictionary
    {
        protected internal static readonly
    OptionsSetStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsSettingsStoreDictionary
    {
        internal static readonly
    OptionsSettingsStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsSite
    {
        protected internal static readonly
    OptionsSite
    dataPosition = default;
    }

    internal sealed class OptionsSiteStoreDictionary
    {
        protected internal static readonly
    OptionsSiteStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsStack
    {
        internal static readonly
    OptionsStack
    dataPosition = default;
    }

    internal sealed class OptionsStackStoreDictionary
    {
        internal static readonly
    OptionsStackStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsStoreDictionary
    {
        internal static readonly
    OptionsStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsStreamStoreDictionary
    {
        internal static readonly
    OptionsStreamStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsTable
    {
        protected internal static readonly
    OptionsTable
    dataPosition = default;
    }

    internal sealed class OptionsTableStoreDictionary
    {
        protected internal static readonly
    OptionsTableStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsTokenStoreDictionary
    {
        protected internal static readonly
    OptionsTokenStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsTree
    {
        protected internal static readonly
    OptionsTree
    dataPosition = default;
    }

    internal sealed class OptionsTreeStoreDictionary
    {
        protected internal static readonly
    OptionsTreeStoreDictionary
    dataPosition = default;
    }

    internal sealed class OptionsTypeStoreDictionary
    {
        protected internal static readonly
    OptionsTypeStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// The Outline group begins here, with the same single null field per class.
    /// </summary>
    internal sealed class Outline
    {
        protected internal static readonly
    Outline
    dataPosition = default;
    }

    internal sealed class OutlineAttributeStoreDictionary
    {
        internal static readonly
    OutlineAttributeStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineCollection
    {
        protected internal static readonly
    OutlineCollection
    dataPosition = default;
    }

    internal sealed class OutlineCollectionStoreDictionary
    {
        internal static readonly
    OutlineCollectionStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineContext
    {
        protected internal static readonly
    OutlineContext
    dataPosition = default;
    }

    internal sealed class OutlineContextStoreDictionary
    {
        internal static readonly
    OutlineContextStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineConverterStoreDictionary
    {
        internal static readonly
    OutlineConverterStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineDesigner
    {
        internal static readonly
    OutlineDesigner
    dataPosition = default;
    }

    internal sealed class OutlineDesignerStoreDictionary
    {
        protected internal static readonly
    OutlineDesignerStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineDictionary
    {
        protected internal static readonly
    OutlineDictionary
    dataPosition = default;
    }

    internal sealed class OutlineDictionaryStoreDictionary
    {
        protected internal static readonly
    OutlineDictionaryStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineEditorStoreDictionary
    {
        protected internal static readonly
    OutlineEditorStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineEventArgs
    {
        internal static readonly
    OutlineEventArgs
    dataPosition = default;
    }

    internal sealed class OutlineEventArgsStoreDictionary
    {
        internal static readonly
    OutlineEventArgsStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineFactory
    {
        protected internal static readonly
    OutlineFactory
    dataPosition = default;
    }

    internal sealed class OutlineFactoryStoreDictionary
    {
        protected internal static readonly
    OutlineFactoryStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineHelperStoreDictionary
    {
        protected internal static readonly
    OutlineHelperStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineInfoStoreDictionary
    {
        protected internal static readonly
    OutlineInfoStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineInvoker
    {
        /// <summary>
        /// OutlineInvoker is one of three Outline classes with a protected internal dataPosition
        /// and an internal category, along with OutlineManager and OutlineProvider.
        /// </summary>
        protected internal static readonly
    OutlineInvoker dataPosition = default;
        /// <summary>
        /// Null, like dataPosition above. Both fields are per class, so OutlineInvoker.category and
        /// OutlineManager.category are unrelated slots of different types.
        /// </summary>
        internal static readonly
    OutlineInvoker category = default;
    }

    internal sealed class OutlineInvokerStoreDictionary
    {
        protected internal static readonly
    OutlineInvokerStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineLayout
    {
        protected internal static readonly
    OutlineLayout
    dataPosition = default;
    }

    internal sealed class OutlineLayoutStoreDictionary
    {
        internal static readonly
    OutlineLayoutStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineList
    {
        protected internal static readonly
    OutlineList
    dataPosition = default;
    }

    internal sealed class OutlineListStoreDictionary
    {
        protected internal static readonly
    OutlineListStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineLoaderResourceToken
    {
        protected internal static readonly
    OutlineLoaderResourceToken
    dataPosition = default;
    }

    internal sealed class OutlineLoaderStoreDictionary
    {
        internal static readonly
    OutlineLoaderStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineManager
    {
        /// <summary>
        /// In OutlineManager the dataPosition field is set first, to null.
        /// </summary>
        protected internal static readonly
    OutlineManager dataPosition = default;
        /// <summary>
        /// The category field is a second static slot for OutlineManager, also null and never
        /// assigned again in this class.
        /// </summary>
        internal static readonly
    OutlineManager category = default;
    }

    internal sealed class OutlineManagerStoreDictionary
    {
        internal static readonly
    OutlineManagerStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineOptions
    {
        protected internal static readonly
    OutlineOptions
    dataPosition = default;
    }

    internal sealed class OutlineOptionsStoreDictionary
    {
        protected internal static readonly
    OutlineOptionsStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineProvider
    {
        /// <summary>
        /// In OutlineProvider the dataPosition field is protected internal and null.
        /// </summary>
        protected internal static readonly
    OutlineProvider dataPosition = default;
        /// <summary>
        /// The category field is internal and null. Since the class is sealed, its reach matches
        /// dataPosition.
        /// </summary>
        internal static readonly
    OutlineProvider category = default;
    }

    internal sealed class OutlineProviderStoreDictionary
    {
        protected internal static readonly
    OutlineProviderStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineQueueStoreDictionary
    {
        /// <summary>
        /// OutlineQueueStoreDictionary is the last class with two fields, and it uses the reversed
        /// pairing: dataPosition is internal and category is protected internal.
        /// </summary>
        internal static readonly
    OutlineQueueStoreDictionary dataPosition = default;
        /// <summary>
        /// Also null. Initialization order leaves both fields unchanged after the type is
        /// initialized.
        /// </summary>
        protected internal static readonly
    OutlineQueueStoreDictionary category = default;
    }

    internal sealed class OutlineResolverStoreDictionary
    {
        internal static readonly
    OutlineResolverStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineScopeStoreDictionary
    {
        internal static readonly
    OutlineScopeStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineSerializerStoreDictionary
    {
        internal static readonly
    OutlineSerializerStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineService
    {
        protected internal static readonly
    OutlineService
    dataPosition = default;
    }

    internal sealed class OutlineServiceStoreDictionary
    {
        protected internal static readonly
    OutlineServiceStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineSetResourceToken
    {
        internal static readonly
    OutlineSetResourceToken
    dataPosition = default;
    }

    internal sealed class OutlineSetStoreDictionary
    {
        internal static readonly
    OutlineSetStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineSettingsResourceToken
    {
        protected internal static readonly
    OutlineSettingsResourceToken
    dataPosition = default;
    }

    internal sealed class OutlineSettingsStoreDictionary
    {
        protected internal static readonly
    OutlineSettingsStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineSiteResourceToken
    {
        protected internal static readonly
    OutlineSiteResourceToken
    dataPosition = default;
    }

    internal sealed class OutlineSiteStoreDictionary
    {
        internal static readonly
    OutlineSiteStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineStack
    {
        protected internal static readonly
    OutlineStack
    dataPosition = default;
    }

    internal sealed class OutlineStackStoreDictionary
    {
        protected internal static readonly
    OutlineStackStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineStoreDictionary
    {
        protected internal static readonly
    OutlineStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineStreamResourceToken
    {
        protected internal static readonly
    OutlineStreamResourceToken
    dataPosition = default;
    }

    internal sealed class OutlineStreamStoreDictionary
    {
        internal static readonly
    OutlineStreamStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineTable
    {
        protected internal static readonly
    OutlineTable
    dataPosition = default;
    }

    internal sealed class OutlineTableStoreDictionary
    {
        protected internal static readonly
    OutlineTableStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineToken
    {
        protected internal static readonly
    OutlineToken
    dataPosition = default;
    }

    internal sealed class OutlineTokenStoreDictionary
    {
        protected internal static readonly
    OutlineTokenStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineTree
    {
        internal static readonly
    OutlineTree
    dataPosition = default;
    }

    internal sealed class OutlineTreeStoreDictionary
    {
        protected internal static readonly
    OutlineTreeStoreDictionary
    dataPosition = default;
    }

    internal sealed class OutlineTypeStoreDictionary
    {
        internal static readonly
    OutlineTypeStoreDictionary
    dataPosition = default;
    }

    /// <summary>
    /// Package opens the final group and keeps the shape used throughout: a sealed class whose only
    /// member is a null static field of its own type.
    /// </summary>
    internal sealed class Package
    {
        protected internal static readonly
    Package
    dataPosition = default;
    }

    internal sealed class PackageAttributeStoreDictionary
    {
        internal static readonly
    PackageAttributeStoreDictionary
    dataPosition = default;
    }

    internal sealed class PackageCollectionResourceToken
    {
        protected internal static readonly
    PackageCollectionResourceToken
    dataPosition = default;
    }

    internal sealed class PackageCollectionStoreDictionary
    {
        internal static readonly
    PackageCollectionStoreDictionary
    dataPosition = default;
    }

    internal sealed class PackageContext
    {
        protected internal static readonly
    PackageContext
    dataPosition = default;
    }

    internal sealed class PackageContextStoreDictionary
    {
        protected internal static readonly
    PackageContextStoreDictionary
    dataPosition = default;
    }

    internal sealed class PackageConverterStoreDictionary
    {
        /// <summary>
        /// Last field in the file. Like every other dataPosition, it is typed as its own class, set
        /// to null by default, and readable anywhere in the assembly despite the protected internal
        /// modifier.
        /// </summary>
        protected internal static readonly
    PackageConverterStoreDictionary
    dataPosition = default;
    }
}
