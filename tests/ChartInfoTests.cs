/*
 * Checks ChartInfo's image export using a chart sized 300 by 200 and docked to fill. The saved
 * file must be a PNG of ExportChartSize, and the chart must keep its own size and dock afterwards.
 * The folder overload must pick a free file name and append an img tag for it.
 * ChartTop10Recipients must write its stored HTML instead of any image. Each test works in its own
 * new temporary folder.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Metrics.Tests
{
    public class ChartInfoTests
    {
        /// <summary>
        /// The size and dock set here are the values the first test checks again after export, so a
        /// change made during export would show.
        /// </summary>
        static Chart DockedChart()
        {
            return new Chart { Size = new Size(300, 200), Dock = DockStyle.Fill };
        }

        static string FreshFolder()
        {
            // GetRandomFileName gives a fresh name, so the folder starts empty; the Top10 test
            // counts on that when it asserts no files.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void ChartImageIsAPngOfTheExportSize()
        {
            Chart chart = DockedChart();
            string file = Path.Combine(FreshFolder(), "chart.png");

            new ChartInfo(true, chart, "Volume", null, null, null).SaveChartImage(file);

            using (Image image = Image.FromFile(file))
            {
                Assert.Equal(ImageFormat.Png, image.RawFormat);
                Assert.Equal(ChartInfo.ExportChartSize, image.Size);
            }
            // The chart must end with the size and dock it had before the export to
            // ExportChartSize.
            Assert.Equal(new Size(300, 200), chart.Size);
            Assert.Equal(DockStyle.Fill, chart.Dock);
        }

        [Fact]
        public void HtmlReportTakesAFreeFileName()
        {
            string folder = FreshFolder();
            var html = new StringBuilder();
            var info = new ChartInfo(true, DockedChart(), "Volume", null, null, null);

            // The first call takes Volume.png, so the second must pick Volume_1.png. The expected
            // HTML shows that false writes the bare file name and true writes the folder joined
            // with a backslash.
            info.SaveChartImage(folder, html, false);
            info.SaveChartImage(folder, html, true);

            Assert.True(File.Exists(Path.Combine(folder, "Volume.png")));
            Assert.True(File.Exists(Path.Combine(folder, "Volume_1.png")));
            Assert.Equal("<p><img src=\"Volume.png\"></p><p><img src=\"" + folder + "\\Volume_1.png\"></p>", html.ToString());
        }

        [Fact]
        public void Top10RecipientsExportsItsHtmlAndNoImage()
        {
            string folder = FreshFolder();
            var html = new StringBuilder();
            // m_exportHtml is set directly, so the test controls exactly what HTML is exported.
            var top10 = new ChartTop10Recipients(true, DockedChart(), "Top10", null, null, null) { m_exportHtml = "<table></table>" };

            top10.SaveChartImage(folder, html, false);

            Assert.Equal("<table></table>", html.ToString());
            Assert.Empty(Directory.GetFiles(folder));
        }
    }
}
