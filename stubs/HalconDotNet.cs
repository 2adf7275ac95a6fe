// Stand-in for HALCON's .NET library (HalconDotNet) and its HWindow_Final image window: only
// the members this program calls, working on System.Drawing bitmaps. AffineTransImage takes the
// nearest pixel for "constant" interpolation.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HalconDotNet
{
    /// <summary>
    /// 图像
    /// </summary>
    public class HImage : IDisposable
    {
        public Bitmap Bitmap;

        public HImage(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public HImage(string fileName)
        {
            Bitmap = new Bitmap(fileName);
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }
    }

    /// <summary>
    /// 二维刚体变换
    /// </summary>
    public class HHomMat2D
    {
        private double row1, column1, row2, column2, angle;

        /// <summary>
        /// Turns by angle2 - angle1 about (row1, column1), then moves that point onto (row2, column2).
        /// </summary>
        public void VectorAngleToRigid(double row1, double column1, double angle1, double row2, double column2, double angle2)
        {
            this.row1 = row1;
            this.column1 = column1;
            this.row2 = row2;
            this.column2 = column2;
            angle = angle2 - angle1;
        }

        /// <summary>
        /// Each pixel is taken from the input at the inverse transform, black outside it.
        /// </summary>
        public HImage AffineTransImage(HImage image, string interpolation, string adaptImageSize)
        {
            Bitmap input = image.Bitmap;
            Bitmap output = new Bitmap(input.Width, input.Height);
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            for (int row = 0; row < output.Height; row++)
            {
                for (int column = 0; column < output.Width; column++)
                {
                    int r = (int)Math.Round(row1 + cos * (row - row2) + sin * (column - column2));
                    int c = (int)Math.Round(column1 - sin * (row - row2) + cos * (column - column2));
                    bool inside = r >= 0 && c >= 0 && r < input.Height && c < input.Width;
                    output.SetPixel(column, row, inside ? input.GetPixel(c, r) : Color.Black);
                }
            }
            return new HImage(output);
        }
    }

    /// <summary>
    /// 图像窗口
    /// </summary>
    public class HWindow_Final : PictureBox
    {
        public HWindow_Final()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        /// <summary>
        /// Shows a copy, so the image may be disposed after it is shown.
        /// </summary>
        public void HobjectToHimage(HImage image)
        {
            Image = new Bitmap(image.Bitmap);
        }

        public void ClearWindow()
        {
            Image = null;
        }
    }
}
