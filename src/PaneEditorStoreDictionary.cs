/*
 * Declares one internal sealed class whose only member is a static readonly field of its own type,
 * named dataPosition. Nothing assigns it, so it reads null.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

using AltaRio.Apis.Core;

using CsQuery;
using CsQuery.Output;
using Heijden.DNS;
using FlexCel.Core;
using FlexCel.Report;
using FlexCel.Render;
using HtmlAgilityPack;
using LumenWorks.Framework.IO.Csv;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AltaRio.Core
{
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using AltaRio.Core;

    #region PaneEditorStoreDictionary

    /// <summary>
    /// It derives only from object and is unrelated to UITypeEditor.
    /// </summary>
    internal sealed class PaneEditorStoreDictionary
    {
        internal static readonly PaneEditorStoreDictionary dataPosition;
    }

    #endregion // PaneEditorStoreDictionary
}
