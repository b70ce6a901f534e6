// ReSharper disable InconsistentNaming

namespace AltaRio.Core.PageSpeed
{
    public class PageStats
    {

        public int numberResources { get; set; }

        public int numberHosts { get; set; }

        /// <summary>
        /// Byte counts are held as strings while resource counts are ints; TotalResponseBytes
        /// parses the strings it needs.
        /// </summary>
        public string totalRequestBytes { get; set; }

        public int numberStaticResources { get; set; }

        public string htmlResponseBytes { get; set; }

        public string cssResponseBytes { get; set; }

        public string imageResponseBytes { get; set; }

        public string javascriptResponseBytes { get; set; }

        public string otherResponseBytes { get; set; }

        public int numberJsResources { get; set; }

        public int numberCssResources { get; set; }

        /// <summary>
        /// Parses the html, css, javascript and other byte strings; a null, non-numeric or
        /// out-of-range string fails TryParse and counts as 0, so bad text alone does not throw.
        /// </summary>
        public int TotalResponseBytes
        {
            get
            {
                int htmlBytes; int.TryParse(htmlResponseBytes, out htmlBytes);
                int cssBytes; int.TryParse(cssResponseBytes, out cssBytes);
                int javascriptBytes; int.TryParse(javascriptResponseBytes, out javascriptBytes);
                int otherBytes; int.TryParse(otherResponseBytes, out otherBytes);

                // checked makes a sum above int.MaxValue throw OverflowException instead of
                // wrapping, e.g. html "1500000000" plus css "1000000000" throws.
                return checked(htmlBytes + cssBytes + javascriptBytes + otherBytes);
            }
        }
    }
}
