// Stand-in for LumenWorks.Framework.IO.Csv.CsvReader (the library is not served).
// Only the members AltaRio.Core calls; the parsing itself is done by CsvHelper.
// Rules kept from the callers: ',' by default, '"' quotes, '#' comment lines, unquoted values
// trimmed, the first record fixes FieldCount, and a missing field either throws or reads as ""
// (MissingFieldAction.ReplaceByEmpty).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    public enum MissingFieldAction
    {
        ParseError,
        ReplaceByEmpty,
        ReplaceByNull
    }

    /// <summary>
    /// Derives directly from Exception and carries only the field index. In LumenWorks it is a
    /// MalformedCsvException that also reports the record and the position.
    /// </summary>
    public class MissingFieldCsvException : Exception
    {
        public MissingFieldCsvException(int field) : base("The CSV record has no field " + field + ".")
        {
        }
    }

    public class CsvReader : IDisposable
    {
        private readonly TextReader _reader;
        private readonly bool _hasHeaders;
        private readonly char _delimiter;
        private CsvParser _parser;
        private string[] _record;
        private bool _headersRead;

        public CsvReader(TextReader reader, bool hasHeaders) : this(reader, hasHeaders, ',')
        {
        }

        public CsvReader(Stream stream, bool hasHeaders, Encoding encoding, char delimiter)
            : this(new StreamReader(stream, encoding), hasHeaders, delimiter)
        {
        }

        private CsvReader(TextReader reader, bool hasHeaders, char delimiter)
        {
            _reader = reader;
            _hasHeaders = hasHeaders;
            _delimiter = delimiter;
            FieldCount = -1;
        }

        public bool SkipEmptyLines { get; set; } = true;

        public MissingFieldAction MissingFieldAction { get; set; } = MissingFieldAction.ParseError;

        public int FieldCount { get; private set; }

        public string this[int field]
        {
            get
            {
                if (_record == null || field < 0 || field >= FieldCount)
                    throw new ArgumentOutOfRangeException(nameof(field));
                if (field < _record.Length)
                    return _record[field];
                switch (MissingFieldAction)
                {
                    case MissingFieldAction.ReplaceByEmpty: return string.Empty;
                    case MissingFieldAction.ReplaceByNull: return null;
                    default: throw new MissingFieldCsvException(field);
                }
            }
        }

        public bool ReadNextRecord()
        {
            if (_parser == null)
            {
                var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
                {
                    Delimiter = _delimiter.ToString(),
                    AllowComments = _delimiter != '#',
                    Comment = '#',
                    TrimOptions = TrimOptions.Trim,
                    IgnoreBlankLines = SkipEmptyLines,
                    BadDataFound = null,
                    DetectColumnCountChanges = false
                };
                _parser = new CsvParser(_reader, configuration);
            }

            while (_parser.Read())
            {
                var record = _parser.Record;
                if (FieldCount < 0)
                    FieldCount = record.Length;
                if (_hasHeaders && !_headersRead)
                {
                    // The header record only sets FieldCount and is then dropped. LumenWorks keeps
                    // its names so fields can be looked up by header.
                    _headersRead = true;
                    continue;
                }
                _record = record;
                return true;
            }
            _record = null;
            return false;
        }

        public void Dispose()
        {
            _parser?.Dispose();
            _reader.Dispose();
        }
    }
}
