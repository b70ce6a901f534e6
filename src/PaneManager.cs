/*
 * Declares two internal sealed classes, PaneManager and PaneManagerStoreDictionary, each with only
 * an unassigned self-typed static readonly field, so both fields read null.
 */
using System.Windows.Forms;

using AltaRio.Core;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace AltaRio.Core
{
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json;

    using AltaRio.Core;

    #region PaneManager

    internal sealed class PaneManager
    {
        internal static readonly PaneManager dataPosition;
    }

    #endregion // PaneManager

    #region PaneManagerStoreDictionary

    internal sealed class PaneManagerStoreDictionary
    {
        internal static readonly PaneManagerStoreDictionary dataPosition;
    }

    #endregion // PaneManagerStoreDictionary
}
