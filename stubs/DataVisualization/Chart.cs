// Stand-in for System.Windows.Forms.DataVisualization's Chart, a renderer that Mono leaves unimplemented
// (its SaveImage throws NotImplementedException): only what Metrics calls beyond Control's Size and Dock.
using System.Drawing;
using System.Drawing.Imaging;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control
    {
        public void SaveImage(string imageFileName, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                // Draws no series, unlike the library.
                DrawToBitmap(bitmap, new Rectangle(0, 0, Width, Height));
                bitmap.Save(imageFileName, format);
            }
        }
    }
}
