/*
 * Declares one internal sealed class whose only member, a self-typed static readonly field, is
 * never assigned and so holds null.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AltaRio.Core
{
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    using AltaRio.Core;

    #region PageManagerStoreDictionary

    internal sealed class PageManagerStoreDictionary
    {
        internal static readonly PageManagerStoreDictionary dataPosition;
    }

    #endregion // PageManagerStoreDictionary
}
