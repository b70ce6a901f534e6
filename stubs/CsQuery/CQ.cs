// Stand-in for CsQuery's CQ (the library is not served); parsing and CSS selection are handed on
// to AngleSharp. Only the members AltaRio.Core calls.
// Rules kept from the callers: Create gives the document's top-level nodes, Select searches the
// whole document (also from a sub-selection), Contents gives child nodes, SelectionHtml(true)
// joins each node's outer HTML with ", ", this[int] is null when out of range, and Render
// writes the whole document (there is none after new CQ(), so it throws).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AngleSharp.Dom;
using AngleSharp;
using AngleSharp.Html.Parser;

namespace CsQuery
{
    public class CQ : IEnumerable<IDomObject>
    {
        private readonly IDocument _document;
        private readonly List<IDomObject> _selection;

        public CQ()
            : this(null, Enumerable.Empty<IDomObject>())
        {
        }

        public CQ(IEnumerable<IDomObject> elements)
        {
            _selection = elements.ToList();
            var first = _selection.Count > 0 ? DomObject.NodeOf(_selection[0]) : null;
            _document = first as IDocument ?? first?.Owner;
        }

        private CQ(IDocument document, IEnumerable<IDomObject> selection)
        {
            _document = document;
            _selection = selection.ToList();
        }

        public static CQ Create(string html)
        {
            var document = new HtmlParser().ParseDocument(html ?? string.Empty);
            return new CQ(document, document.ChildNodes.Select(DomObject.Wrap));
        }

        public int Length => _selection.Count;

        public IDomObject this[int index] => index >= 0 && index < _selection.Count ? _selection[index] : null;

        public CQ this[string selector] => Select(selector);

        public CQ Select(string selector)
        {
            if (_document == null)
                return new CQ();
            return new CQ(_document, _document.QuerySelectorAll(selector).Select(DomObject.Wrap));
        }

        public CQ Contents()
        {
            return new CQ(_document, _selection.SelectMany(item => DomObject.NodeOf(item).ChildNodes.Select(DomObject.Wrap)));
        }

        public CQ Each(Action<IDomObject> func)
        {
            foreach (var item in _selection)
                func(item);
            return this;
        }

        public CQ First()
        {
            return new CQ(_document, _selection.Take(1));
        }

        public string Render()
        {
            if (_document == null)
                throw new InvalidOperationException("This CQ object has no document to render.");
            return _document.ToHtml();
        }

        public string SelectionHtml(bool includeInner)
        {
            return string.Join(", ", _selection.Select(item =>
            {
                var node = DomObject.NodeOf(item);
                return (includeInner ? node : node.Clone(false)).ToHtml();
            }));
        }

        public IEnumerator<IDomObject> GetEnumerator() => _selection.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
