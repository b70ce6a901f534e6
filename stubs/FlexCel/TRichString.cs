// Stand-in for FlexCel.Core.TRichString (FlexCel is not served): text without formatting runs,
// which XlsFile hands on to ClosedXML as plain cell text.
namespace FlexCel.Core
{
    public class TRichString
    {
        public TRichString(string value)
        {
            Value = value ?? string.Empty;
        }

        public string Value { get; }

        public override string ToString()
        {
            return Value;
        }
    }
}
