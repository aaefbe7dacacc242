/*
 * Exports metrics charts. ChartInfo bundles a chart with its host tab, its name and two unsafe
 * callbacks that take a raw pointer to a CMetricsStats, one to fill the chart and one to write it
 * to an Excel worksheet. For HTML export, the virtual SaveChartImage picks a PNG name not yet
 * taken in the target folder, renders the chart there at a fixed size, and appends an img tag to
 * the caller's StringBuilder. ChartTop10Recipients replaces that step by appending its ready-made
 * m_exportHtml, so no image file is written for it.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using System.Text;

namespace Metrics
{
    internal struct CMetricsStats
    {
    }

    internal class ChartTop10Recipients : ChartInfo
    {
        /// <summary>
        /// Appended as it stands by SaveChartImage; if it is null, StringBuilder.Append adds
        /// nothing.
        /// </summary>
        public string m_exportHtml;

        public ChartTop10Recipients(bool enabled, Chart chart, string chartName, TabPage tab, InitChart init, ExcelExport excelExport)
            : base(enabled, chart, chartName, tab, init, excelExport)
        {
        }

        public override void SaveChartImage(string path, StringBuilder sbHtml, bool fullImagePath)
        {
            sbHtml.Append(m_exportHtml);
        }
    }

    internal class ChartInfo
    {
        public unsafe delegate void InitChart(CMetricsStats * pStats);
        public unsafe delegate void ExcelExport(CMetricsStats * pStats, NetOffice.ExcelApi._Worksheet sheet);
        
        public bool m_enabled;
        public bool m_shareable;
        public Chart m_chart;
        public TabPage m_tabHost;
        public InitChart m_init;
        public string m_chartName;
        public string m_chartFileName;
        public ExcelExport m_excelExport;
        public static System.Drawing.Size ExportChartSize = new System.Drawing.Size(942, 470);
        
        public ChartInfo(bool enabled, Chart chart, string chartName, TabPage tab, InitChart init, ExcelExport excelExport)
        {
            m_shareable = true;
            m_enabled = enabled;
            m_chart = chart;
            m_chartName = chartName;
            m_tabHost = tab;
            m_init = init;
            m_excelExport = excelExport;
        }
        
        public void SaveChartImage(string filename)
        {
            System.Drawing.Size size = m_chart.Size;
            DockStyle dock = m_chart.Dock;
            // Undocking first lets the fixed export size take effect, because a docked control is
            // sized by its parent; size and dock are restored afterwards in reverse order.
            m_chart.Dock = DockStyle.None;
            m_chart.Size = ExportChartSize;
            m_chart.SaveImage(filename, System.Drawing.Imaging.ImageFormat.Png);
            m_chart.Size = size;
            m_chart.Dock = dock;
        }

        public virtual void SaveChartImage(string path, StringBuilder sbHtml, bool fullImagePath)
        {
            string filename;
            int index;
                
            m_chartFileName = string.Format("{0}.{1}", m_chartName, "png");
            index = 1;
            filename = Path.Combine(path, m_chartFileName);
                
            // With m_chartName "Sales" and Sales.png already present, the loop tries Sales_1.png,
            // Sales_2.png and so on until a name is free, and that name stays in m_chartFileName.
            if (File.Exists(filename))
            {
                do
                {
                    m_chartFileName = string.Format("{0}_{1}.{2}", m_chartName, index++, "png");
                    filename = Path.Combine(path, m_chartFileName);
                }
                while (File.Exists(filename));
            }
                
            SaveChartImage(filename);
                
            sbHtml.Append("<p><img src=\"");
                
            // Without the full path, src holds only the file name, so the image resolves relative
            // to the HTML document's own location.
            if (fullImagePath)
            {
                sbHtml.Append(path).Append('\\');
            }
                
            sbHtml.Append(m_chartFileName);
            sbHtml.Append("\"></p>");
        }
    }
}
