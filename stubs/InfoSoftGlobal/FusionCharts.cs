// Stand-in for InfoSoftGlobal.FusionCharts, the FusionCharts vendor's .NET helper, which no
// registry serves. It holds only the member the pages call: the HTML that embeds a chart file
// with the chart XML the code computed. The Flash renderer itself is not rebuilt.
namespace InfoSoftGlobal
{
    using System.Web;

    public static class FusionCharts
    {
        /// <summary>
        /// The embed HTML of chart file nChartSWF, its data given inline (nXML) or by address (nURL).
        /// </summary>
        public static string RenderChartHTML(string nChartSWF, string nURL, string nXML, string nChartID, string nWidth, string nHeight, bool nDebug)
        {
            string tVars = "chartWidth=" + nWidth + "&chartHeight=" + nHeight + "&debugMode=" + (nDebug ? "1" : "0")
                + (nXML != "" ? "&dataXML=" + HttpUtility.UrlEncode(nXML) : "&dataURL=" + HttpUtility.UrlEncode(nURL));
            return "<object type=\"application/x-shockwave-flash\" data=\"" + nChartSWF + "\" id=\"" + nChartID + "\" width=\"" + nWidth + "\" height=\"" + nHeight + "\">"
                + "<param name=\"movie\" value=\"" + nChartSWF + "\" /><param name=\"FlashVars\" value=\"" + HttpUtility.HtmlAttributeEncode(tVars) + "\" /></object>";
        }
    }
}
