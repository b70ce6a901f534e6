/*
 * Declares two internal sealed classes, each holding only a self-typed static readonly field named
 * dataPosition that nothing assigns, so both fields read null. Neither class has methods, so
 * neither creates anything.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AltaRio.Core
{
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    using AltaRio.Core;

    #region PackageFactoryResourceToken

    internal sealed class PackageFactoryResourceToken
    {
        protected internal static readonly PackageFactoryResourceToken dataPosition;
    }

    #endregion // PackageFactoryResourceToken

    #region PackageFactoryStoreDictionary

    internal sealed class PackageFactoryStoreDictionary
    {
        internal static readonly PackageFactoryStoreDictionary dataPosition;
    }

    #endregion // PackageFactoryStoreDictionary
}
