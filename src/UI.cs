/*
 * Defines the WinForms pieces the run uses: one affine-image settings form with seven typed link
 * boxes beside an image view, a tab host for jobs and an output log. UI_Job and UI_Out each
 * publish their most recently constructed instance through a static M_instance. Code that reaches
 * them through it needs one to exist first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HalconDotNet;
using VisionCore;

namespace ZenviNo
{
    /// <summary>
    /// 仿射图像设置窗口
    /// </summary>
    public class UI_AffineImage : Form
    {
        /// <summary>
        /// This is built once at type initialization, and the constructor is private, so every
        /// caller shares this one form.
        /// </summary>
        public static readonly UI_AffineImage Instance = new UI_AffineImage();
        public LinkControls linkControls1 = new LinkControls(DataType.Image);
        public LinkControls linkControls2 = new LinkControls(DataType.Double);
        public LinkControls linkControls3 = new LinkControls(DataType.Double);
        public LinkControls linkControls4 = new LinkControls(DataType.Double);
        public LinkControls linkControls5 = new LinkControls(DataType.Double);
        public LinkControls linkControls6 = new LinkControls(DataType.Double);
        public LinkControls linkControls7 = new LinkControls(DataType.Double);
        public HWindow_Final hWindow_Final1 = new HWindow_Final();

        private UI_AffineImage()
        {
            Text = "仿射图像";
            ClientSize = new Size(560, 300);
            // Names and links are paired by index, so both arrays must keep the same length and
            // order. Each row sits 30 pixels below the last, with its label 3 pixels lower than
            // its box.
            string[] names = { "图像", "X", "Y", "角度", "目标X", "目标Y", "目标角度" };
            LinkControls[] links = { linkControls1, linkControls2, linkControls3, linkControls4, linkControls5, linkControls6, linkControls7 };
            for (int i = 0; i < links.Length; i++)
            {
                Controls.Add(new Label { Text = names[i], Location = new Point(10, 13 + i * 30), AutoSize = true });
                links[i].Location = new Point(80, 10 + i * 30);
                Controls.Add(links[i]);
            }
            hWindow_Final1.SetBounds(200, 10, 350, 280);
            Controls.Add(hWindow_Final1);
        }
    }

    /// <summary>
    /// 链接框
    /// </summary>
    public class LinkControls : TextBox
    {
        public DataType DataType;

        public LinkControls(DataType dataType)
        {
            DataType = dataType;
        }
    }

    /// <summary>
    /// 流程页
    /// </summary>
    public class UI_Job : UserControl
    {
        public static UI_Job M_instance;
        public TabControl tbc_jobs = new TabControl { Dock = DockStyle.Fill };

        public UI_Job()
        {
            M_instance = this;
            Controls.Add(tbc_jobs);
        }
    }

    /// <summary>
    /// 输出栏
    /// </summary>
    public class UI_Out : RichTextBox
    {
        public static UI_Out M_instance;

        public UI_Out()
        {
            M_instance = this;
        }

        public void Output(string message, Color color)
        {
            // Moving the selection to the end before setting SelectionColor colors only the
            // appended line. The prefix looks like "14:05:09 " before the message.
            SelectionStart = TextLength;
            SelectionColor = color;
            AppendText(DateTime.Now.ToString("HH:mm:ss ") + message + "\n");
        }
    }
}
