/*
 * Checks an AffineImage step against a small job image and reads the result back from the shared
 * form's image view. Each test names its job with a fresh GUID, so FindJobByName cannot return
 * another test's job. UI_Out and UI_Job are recreated so their M_instance fields point at live
 * controls.
 */
using System;
using System.Drawing;
using System.IO;
using HalconDotNet;
using VisionCore;
using Xunit;
using ZenviNo;

public class AffineImageTests
{
    private readonly Cthread job = new Cthread(Guid.NewGuid().ToString());
    private readonly AffineImage step;

    /// <summary>
    /// A 20 by 10 job image, white at column 3 and 5 of row 2; the step moves column 3, row 2 onto column 8, row 5.
    /// </summary>
    public AffineImageTests()
    {
        Bitmap bitmap = new Bitmap(20, 10);
        bitmap.SetPixel(3, 2, Color.White);
        bitmap.SetPixel(5, 2, Color.White);
        job.AddOutPutParam("图像", DataType.Image, new HImage(bitmap));
        new UI_Out();
        new UI_Job().tbc_jobs.TabPages.Add(job.jobName);
        UI_AffineImage.Instance.Show();
        step = new AffineImage { jobName = job.jobName, Linkstring = "图像", pointx = 3, pointy = 2, pointtx = 8, pointty = 5, pointtangle = Math.PI / 2 };
    }

    private Color Shown(int column, int row)
    {
        return ((Bitmap)UI_AffineImage.Instance.hWindow_Final1.Image).GetPixel(column, row);
    }

    [Fact]
    public void MovesTheSourcePointOntoTheTargetAndTurnsCounterClockwise()
    {
        Assert.True(step.ExeModule());
        // Source (3,2) lands on (8,5). The white pixel two columns right of the source turns a
        // quarter counter-clockwise to two rows above the target, (8,3), and the old source spot
        // is expected black.
        Assert.Equal(Color.White.ToArgb(), Shown(8, 5).ToArgb());
        Assert.Equal(Color.White.ToArgb(), Shown(8, 3).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), Shown(3, 2).ToArgb());
        UI_AffineImage form = UI_AffineImage.Instance;
        Assert.Equal(new[] { "3", "2", "0", "8", "5", (Math.PI / 2).ToString() },
            new[] { form.linkControls2.Text, form.linkControls3.Text, form.linkControls4.Text, form.linkControls5.Text, form.linkControls6.Text, form.linkControls7.Text });
    }

    [Fact]
    public void UsesALinkedPointInsteadOfTheStoredOne()
    {
        job.AddOutPutParam("X", DataType.Double, 3.0);
        step.Linkstring1 = "X";
        // With pointx zeroed, white at (8,5) shows the linked 3.0 was used.
        step.pointx = 0;
        Assert.True(step.ExeModule());
        Assert.Equal(Color.White.ToArgb(), Shown(8, 5).ToArgb());
    }

    [Fact]
    public void ReportsAFailedLinkAndLogsTheFailedRun()
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error.log");
        File.Delete(log);
        // After a successful run, the image link is pointed at a missing name. The failure is
        // expected both in the output box and in error.log, which was deleted first.
        Assert.True(step.ExeModule());
        step.Linkstring = "无";
        Assert.False(step.ExeModule());
        Assert.Contains("获取对象失败", UI_Out.M_instance.Text);
        Assert.Contains("KeyNotFoundException", File.ReadAllText(log));
    }

    [Fact]
    public void DoesNothingWhenSwitchedOff()
    {
        UI_AffineImage.Instance.hWindow_Final1.ClearWindow();
        step.ModuleParam.IsUse = false;
        Assert.True(step.ExeModule());
        Assert.Null(UI_AffineImage.Instance.hWindow_Final1.Image);
    }
}
