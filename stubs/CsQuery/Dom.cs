// Stand-in for CsQuery's DOM interfaces (the library is not served); each node wraps an
// AngleSharp node. Only the members AltaRio.Core calls.
// Rules kept from the callers: NodeName is upper-case for elements, NodeValue is the decoded
// text of a text node (null for elements), GetAttribute and Attributes[name] are null when the
// attribute is absent, and InnerText reads like CsQuery's: text nodes trimmed, a new line at
// block elements, script, style and textarea left out.
using System.Linq;
using System.Text;
using AngleSharp.Dom;

namespace CsQuery
{
    public enum NodeType
    {
        TEXT_NODE = 3
    }

    public interface IDomNode
    {
        string NodeName { get; }
        NodeType NodeType { get; }
        string NodeValue { get; }
    }

    public interface IDomObject : IDomNode
    {
        IDomContainer ParentNode { get; }
        IAttributeCollection Attributes { get; }
        bool HasAttribute(string name);
        string GetAttribute(string name);
        string InnerText { get; }
        string InnerHTML { get; }
    }

    public interface IDomContainer : IDomObject
    {
    }

    public interface IAttributeCollection
    {
        string this[string name] { get; }
    }

    internal sealed class DomObject : IDomContainer, IAttributeCollection
    {
        private static readonly string[] BlockElements =
        {
            "address", "article", "aside", "blockquote", "body", "br", "dd", "div", "dl", "dt", "fieldset",
            "figcaption", "figure", "footer", "form", "h1", "h2", "h3", "h4", "h5", "h6", "header", "hr",
            "html", "li", "main", "nav", "ol", "p", "pre", "section", "table", "td", "th", "tr", "ul"
        };

        private static readonly string[] SkippedElements = { "script", "style", "textarea" };

        private readonly INode _node;

        private DomObject(INode node)
        {
            _node = node;
        }

        internal static IDomObject Wrap(INode node) => node == null ? null : new DomObject(node);

        internal static INode NodeOf(IDomObject item) => ((DomObject)item)._node;

        public string NodeName => _node is IElement element ? element.LocalName.ToUpperInvariant() : _node.NodeName;

        public NodeType NodeType => (NodeType)(int)_node.NodeType;

        public string NodeValue => _node.NodeValue;

        public IDomContainer ParentNode => _node.Parent == null ? null : new DomObject(_node.Parent);

        public IAttributeCollection Attributes => this;

        string IAttributeCollection.this[string name] => GetAttribute(name);

        public bool HasAttribute(string name) => _node is IElement element && element.HasAttribute(name);

        public string GetAttribute(string name) => (_node as IElement)?.GetAttribute(name);

        public string InnerHTML => _node is IElement element ? element.InnerHtml : string.Empty;

        public string InnerText
        {
            get
            {
                if (_node is IText text)
                    return text.Data.Trim();
                var sb = new StringBuilder();
                var space = false;
                AddInnerText(sb, _node, ref space);
                return sb.ToString().Trim('\n');
            }
        }

        // Pieces of text are joined with one space where the markup had white space between
        // them, and with nothing where it had none ("x<b>1</b>" reads "x1").
        private static void AddInnerText(StringBuilder sb, INode parent, ref bool space)
        {
            foreach (var child in parent.ChildNodes)
            {
                if (child is IText text)
                {
                    var value = text.Data.Trim();
                    if (value.Length == 0)
                    {
                        space |= text.Data.Length > 0;
                        continue;
                    }
                    if ((space || char.IsWhiteSpace(text.Data[0])) && sb.Length > 0 && sb[sb.Length - 1] != '\n')
                        sb.Append(' ');
                    sb.Append(value);
                    space = char.IsWhiteSpace(text.Data[text.Data.Length - 1]);
                }
                else if (child is IElement element)
                {
                    var name = element.LocalName;
                    if (SkippedElements.Contains(name))
                        continue;
                    var block = BlockElements.Contains(name);
                    if (block)
                        NewLine(sb);
                    AddInnerText(sb, element, ref space);
                    if (block)
                    {
                        NewLine(sb);
                        space = false;
                    }
                }
            }
        }

        private static void NewLine(StringBuilder sb)
        {
            if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
                sb.Append('\n');
        }
    }
}
