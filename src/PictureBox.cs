/*
 * Declares the Pciture family of internal sealed classes, each with one static readonly field
 * named dataPosition that is typed as the declaring class and never assigned, so every such field
 * is null. The classes have no methods, so nothing flows between them, and none derives from a
 * WinForms control or any other base class.
 */
using System.Drawing.Design;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using AltaRio.Core;

namespace AltaRio.Core
{
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using AltaRio.Core;

    #region Pciture

    /// <summary>
    /// Pciture derives only from object. It is not a control and has no image or drawing members.
    /// </summary>
    internal sealed class Pciture
    {
        internal static readonly Pciture dataPosition;
    }

    #endregion // Pciture

    #region PcitureAttribute

    /// <summary>
    /// PcitureAttribute is not a System.Attribute subclass, so it cannot be applied in square
    /// brackets.
    /// </summary>
    internal sealed class PcitureAttribute
    {
        internal static readonly PcitureAttribute dataPosition;
    }

    #endregion // PcitureAttribute

    #region PcitureAttributeStoreDictionary

    internal sealed class PcitureAttributeStoreDictionary
    {
        protected internal static readonly PcitureAttributeStoreDictionary dataPosition;
    }

    #endregion // PcitureAttributeStoreDictionary

    #region PcitureCollectionResourceToken

    internal sealed class PcitureCollectionResourceToken
    {
        protected internal static readonly PcitureCollectionResourceToken dataPosition;
    }

    #endregion // PcitureCollectionResourceToken

    #region PcitureCollectionStoreDictionary

    internal sealed class PcitureCollectionStoreDictionary
    {
        protected internal static readonly PcitureCollectionStoreDictionary dataPosition;
    }

    #endregion // PcitureCollectionStoreDictionary

    #region PcitureContext

    internal sealed class PcitureContext
    {
        protected internal static readonly PcitureContext dataPosition;
    }

    #endregion // PcitureContext

    #region PcitureContextStoreDictionary

    internal sealed class PcitureContextStoreDictionary
    {
        protected internal static readonly PcitureContextStoreDictionary dataPosition;
    }

    #endregion // PcitureContextStoreDictionary

    #region PcitureConverterResourceToken

    internal sealed class PcitureConverterResourceToken
    {
        protected internal static readonly PcitureConverterResourceToken dataPosition;
    }

    #endregion // PcitureConverterResourceToken

    #region PcitureConverterStoreDictionary

    internal sealed class PcitureConverterStoreDictionary
    {
        internal static readonly PcitureConverterStoreDictionary dataPosition;
    }

    #endregion // PcitureConverterStoreDictionary

    #region PcitureDesigner

    /// <summary>
    /// PcitureDesigner implements no interface from the imported design namespaces and has no base
    /// class besides object.
    /// </summary>
    internal sealed class PcitureDesigner
    {
        internal static readonly PcitureDesigner dataPosition;
    }

    #endregion // PcitureDesigner

    #region PcitureDesignerStoreDictionary

    internal sealed class PcitureDesignerStoreDictionary
    {
        protected internal static readonly PcitureDesignerStoreDictionary dataPosition;
    }

    #endregion // PcitureDesignerStoreDictionary

    #region PcitureDictionaryResourceToken

    internal sealed class PcitureDictionaryResourceToken
    {
        /// <summary>
        /// A protected internal field in a sealed class gets the same access as internal.
        /// </summary>
        protected internal static readonly PcitureDictionaryResourceToken dataPosition;
    }

    #endregion // PcitureDictionaryResourceToken
}
