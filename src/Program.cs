/*
 * Builds a one-job run from the command line. The first argument names an image file, which
 * becomes the job's "图像" output. The next six arguments set an AffineImage step's source and
 * target point and angle, and each goes through double.Parse in the current culture. The main
 * window then opens and runs the step once it is shown.
 */
using System;
using System.Windows.Forms;
using HalconDotNet;
using VisionCore;

namespace ZenviNo
{
    static class Program
    {
        /// <summary>
        /// 参数: 图像文件 x y 角度 目标x 目标y 目标角度
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Cthread job = new Cthread("流程1");
            job.AddOutPutParam("图像", DataType.Image, new HImage(args[0]));
            AffineImage step = new AffineImage { jobName = job.jobName, Linkstring = "图像" };
            step.pointx = double.Parse(args[1]);
            step.pointy = double.Parse(args[2]);
            step.pointangle = double.Parse(args[3]);
            step.pointtx = double.Parse(args[4]);
            step.pointty = double.Parse(args[5]);
            step.pointtangle = double.Parse(args[6]);
            Form main = new Form { Text = "主窗口", Width = 640, Height = 480 };
            main.Controls.Add(new UI_Job { Dock = DockStyle.Fill });
            main.Controls.Add(new UI_Out { Dock = DockStyle.Bottom });
            // This works only because the UI_Job created just above stored itself in M_instance in
            // its constructor.
            UI_Job.M_instance.tbc_jobs.TabPages.Add(job.jobName);
            main.Shown += delegate
            {
                UI_AffineImage.Instance.Show(main);
                step.ExeModule();
            };
            Application.Run(main);
        }
    }
}
