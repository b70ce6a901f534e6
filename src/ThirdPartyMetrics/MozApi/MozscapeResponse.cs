namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
    /// <summary>
    /// The moz scape response.
    /// </summary>
    public class MozscapeResponse
    {
        /// <summary>
        /// Gets or sets Json.
        /// </summary>
        public string Json { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Success.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsHtml.
        /// </summary>
        public bool IsHtml { get; set; }
    }
}
