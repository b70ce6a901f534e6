/*
 * Declares two internal sealed classes whose only member is a static readonly field named
 * dataPosition, typed as the declaring class itself. With no initializer or static constructor,
 * each field stays null.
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

    #region PackageEditorResourceToken

    internal sealed class PackageEditorResourceToken
    {
        /// <summary>
        /// This field is plain internal, while the next class uses protected internal. Sealing
        /// makes the two equivalent in reach.
        /// </summary>
        internal static readonly PackageEditorResourceToken dataPosition;
    }

    #endregion // PackageEditorResourceToken

    #region PackageEditorStoreDictionary

    internal sealed class PackageEditorStoreDictionary
    {
        protected internal static readonly PackageEditorStoreDictionary dataPosition;
    }

    #endregion // PackageEditorStoreDictionary
}
