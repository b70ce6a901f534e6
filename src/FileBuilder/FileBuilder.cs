/*
 * Adds two static integer fields to the FileBuilder class, holding one shared row index and one
 * shared column index.
 */
using FlexCel.Core;
using FlexCel.Report;
using LumenWorks.Framework.IO.Csv;
using AltaRio.Apis.Core.BackLinks;
using AltaRio.Apis.Core.BabbarFindBoostLinks;
using AltaRio.Apis.Core.BabbarGetBackLinks;
using AltaRio.Apis.Core.BabbarGetForwardLinks;
using AltaRio.Apis.Core.BabbarGetReferringDomains;
using AltaRio.Apis.Core.BabbarGetRelevantLinks;
using AltaRio.Apis.Core.BabbarVerifyBacklink;
using AltaRio.Apis.Core.NetLinkerBacklink;
using AltaRio.Apis.Core.YouMozAnchorTextProfiler;
using AltaRio.Core.Object;
using AltaRio.Core.Object.Enum;

namespace AltaRio.Core.FileBuilder
{
    partial class FileBuilder
    {
        /// <summary>
        /// Being static, one value is shared by every FileBuilder instance, and it starts at zero
        /// until assigned.
        /// </summary>
        static int _rowIndex;
        /// <summary>
        /// Also static and zero by default, so every FileBuilder instance reads and writes this
        /// same column value.
        /// </summary>
        static int _columnIndex;
    }
}
