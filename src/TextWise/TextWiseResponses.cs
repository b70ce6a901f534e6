using System.Collections.Generic;

namespace AltaRio.Core.TextWise
{
    /// <summary>
    /// The request details the service sends back in its "about" object.
    /// </summary>
    public class About
    {
        public string DocId { get; set; }
        public string RequestId { get; set; }
        public string SystemType { get; set; }
        public string ConfigId { get; set; }
        public string ContentType { get; set; }
        public string ContentDigest { get; set; }
        public string RequestDate { get; set; }
        public string SystemVersion { get; set; }
        public string SourceUri { get; set; }
    }

    /// <summary>
    /// Inherits the about fields, so they sit beside the list. Categories is get-only and starts
    /// empty, never null; it is filled by adding to it, not by assigning it.
    /// </summary>
    public class CategoryResponse : About
    {
        public List<Category> Categories { get; } = new List<Category>();
    }

    public class ConceptResponse : About
    {
        public List<Concept> Concepts { get; } = new List<Concept>();
    }

    public class Category
    {
        public int Id { get; set; }
        public decimal Weight { get; set; }
        public string Label { get; set; }
    }

    public class Concept
    {
        public decimal Weight { get; set; }
        public string Label { get; set; }
    }
}
