/*
 * Declares two internal sealed classes, PageEditor and PageEditorStoreDictionary, each with only a
 * self-typed static readonly dataPosition field that nothing assigns, so it reads null.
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

    #region PageEditor

    /// <summary>
    /// PageEditor does not derive from UITypeEditor, so it cannot serve as an editor in a property
    /// grid.
    /// </summary>
    internal sealed class PageEditor
    {
        internal static readonly PageEditor dataPosition;
    }

    #endregion // PageEditor

    #region PageEditorStoreDictionary

    internal sealed class PageEditorStoreDictionary
    {
        protected internal static readonly PageEditorStoreDictionary dataPosition;
    }

    #endregion // PageEditorStoreDictionary
}
