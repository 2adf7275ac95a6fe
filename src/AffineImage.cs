/*
 * Warps an image by a rigid motion (rotation plus translation) whose source and target poses come
 * from other tools' outputs or from values already held in the fields. ExeModule is the entry
 * point. When the tool is enabled it calls GetImage to pull the image and six numbers through the
 * link strings, builds the transform, replaces the previous output image and, if the tool window
 * is open, shows it. Any exception is logged and turned into a false result, so callers only see
 * success or failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HalconDotNet;

using VisionCore;

namespace ZenviNo
{
    /// <summary>
    ///  图像处理
    /// </summary>
    [Serializable]
    [Category("图像处理")]
    [DisplayName("仿射图像")]
    public class AffineImage : ToolBase
    {
        #region 变量、局部变量声明

        /// <summary>
        /// Marked NonSerialized, so after deserialization it is null until GetImage fetches it
        /// again through GetJoeName.
        /// </summary>
        [NonSerialized]
        private Cthread unitCell;
        /// <summary>
        /// Holds whatever object the image link returned and is never disposed here, so it can be
        /// shared with the tool that produced it.
        /// </summary>
        private HImage intputImage;
        /// <summary>
        /// Owned by this tool: ExeModule disposes the previous instance before each new transform.
        /// </summary>
        private HImage hOutImage;
        #region 传入的对象
        /// <summary>
        /// A null link means the value is not linked. The matching field then keeps its current
        /// value and GetImage copies it into the matching text box. For the image link, the
        /// previous image (or null) stays in use.
        /// </summary>
        internal string Linkstring = null;
        internal string Linkstring1 = null;
        internal string Linkstring2 = null;
        internal string Linkstring3 = null;
        internal string Linkstring4 = null;
        internal string Linkstring5 = null;
        internal string Linkstring6 = null;
        #endregion
        #region 传入对象的声明
        /// <summary>
        /// Each holds the raw object last returned for the link of the same number, before it is
        /// cast into its typed field.
        /// </summary>
        private object sender = new object();
        private object sender1 = new object();
        private object sender2 = new object();
        private object sender3 = new object();
        private object sender4 = new object();
        private object sender5 = new object();
        private object sender6 = new object();
        #endregion
        #region 引入的放射变换Base的点位
        /// <summary>
        /// All six start at zero, which gives an identity transform. For example, source (x 10, y
        /// 20, angle 0) and target (x 15, y 20, angle 0) shift the image 5 columns to the right.
        /// </summary>
        internal double pointx = 0;
        internal double pointy = 0;
        internal double pointangle = 0;
        internal double pointtx = 0;
        internal double pointty = 0;
        internal double pointtangle = 0;
        /// <summary>
        /// A single matrix instance is reused: VectorAngleToRigid rebuilds it on every run, so
        /// results do not accumulate.
        /// </summary>
        HHomMat2D HHomMat2D = new HHomMat2D();
        #endregion
        #endregion
        #region 类内方法
        internal void GetImage()
        {
            try
            {
                //基本工具信息获取
                if (unitCell == null)
                {
                    // Resolved lazily on the first call and then cached, including after
                    // deserialization.
                    unitCell = GetJoeName();

                }
                if (Linkstring != null)
                {
                    // The data type selected in the matching UI control tells the lookup what to
                    // fetch. The cast that follows throws if the output is not an HImage.
                    DataType dataType = UI_AffineImage.Instance.linkControls1.DataType;
                    sender = unitCell.GeOutPutParamByName(Linkstring, dataType);
                    intputImage = (HImage)sender;
                }
                if (Linkstring1 != null)
                {
                    DataType dataType1 = UI_AffineImage.Instance.linkControls2.DataType;
                    sender1 = unitCell.GeOutPutParamByName(Linkstring1, dataType1);
                    // The unboxing cast only succeeds when the linked output is boxed as a double.
                    // A float or int throws, and the catch below reports it and fails the run.
                    pointx = (double)sender1;
                }
                else
                {
                    // Writes the current value back into the text box, so the window shows the
                    // number that will actually be used.
                    UI_AffineImage.Instance.linkControls2.Text = pointx.ToString();
                }
                if (Linkstring2 != null)
                {
                    DataType dataType2 = UI_AffineImage.Instance.linkControls3.DataType;
                    sender2 = unitCell.GeOutPutParamByName(Linkstring2, dataType2);
                    pointy = (double)sender2;
                }
                else
                {
                    UI_AffineImage.Instance.linkControls3.Text = pointy.ToString();
                }
                if (Linkstring3 != null)
                {
                    DataType dataType3 = UI_AffineImage.Instance.linkControls4.DataType;
                    sender3 = unitCell.GeOutPutParamByName(Linkstring3, dataType3);
                    pointangle = (double)sender3;
                }
                else
                {
                    UI_AffineImage.Instance.linkControls4.Text = pointangle.ToString();
                }
                if (Linkstring4 != null)
                {
                    DataType dataType4 = UI_AffineImage.Instance.linkControls5.DataType;
                    sender4 = unitCell.GeOutPutParamByName(Linkstring4, dataType4);
                    pointtx = (double)sender4;
                }
                else
                {
                    UI_AffineImage.Instance.linkControls5.Text = pointtx.ToString();
                }
                if (Linkstring5 != null)
                {
                    DataType dataType5 = UI_AffineImage.Instance.linkControls6.DataType;
                    sender5 = unitCell.GeOutPutParamByName(Linkstring5, dataType5);
                    pointty = (double)sender5;
                }
                else
                {
                    UI_AffineImage.Instance.linkControls6.Text = pointty.ToString();
                }
                if (Linkstring6 != null)
                {
                    DataType dataType6 = UI_AffineImage.Instance.linkControls7.DataType;
                    sender6 = unitCell.GeOutPutParamByName(Linkstring6, dataType6);
                    pointtangle = (double)sender6;
                }
                else
                {
                    UI_AffineImage.Instance.linkControls7.Text = pointtangle.ToString();
                }

                // Drawing happens only when the tool window is open and this tool's job is the one
                // whose tab is selected, so background jobs do not overwrite the view.
                if (UI_AffineImage.Instance.Visible)
                {
                    // 显示图片
                    if (unitCell.jobName == Cthread.FindJobByName(UI_Job.M_instance.tbc_jobs.SelectedTab.Text).jobName)
                    {
                        UI_AffineImage.Instance.hWindow_Final1.HobjectToHimage(intputImage);

                    }
                }
            }
            catch
            {
                UI_Out.M_instance.Output("获取对象失败", Color.Red);
                // Rethrown after the message, so ExeModule's catch logs the error and reports
                // failure.
                throw;
            }
        }
        #endregion
        #region 对外方法
        public override bool ExeModule()
        {
            try
            {
                //判断是否选择 为真时执行
                if (ModuleParam.IsUse)
                {
                    //基础信息获取
                    GetImage();
                    // Builds a rotation plus translation that maps the source point and angle
                    // (pointx, pointy, pointangle) onto the target point and angle (pointtx,
                    // pointty, pointtangle). HALCON takes rows for y and columns for x, so y is
                    // passed before x. Angles are in radians.
                    HHomMat2D.VectorAngleToRigid(pointy, pointx, pointangle, pointty, pointtx, pointtangle);
                    // Frees the previous run's output before replacing it, so HALCON image memory
                    // does not pile up across runs.
                    hOutImage?.Dispose();
                    // "constant" selects the interpolation mode. "false" keeps the output the same
                    // size as the input, so content moved outside the frame is cut off.
                    hOutImage = HHomMat2D.AffineTransImage(intputImage, "constant", "false");


                    if (UI_AffineImage.Instance.Visible)
                    {
                        // Clearing first keeps the old picture from showing beside the new one.
                        UI_AffineImage.Instance.hWindow_Final1.ClearWindow();
                        UI_AffineImage.Instance.hWindow_Final1.HobjectToHimage(hOutImage);
                    }


                }
                return true;
            }
            catch (Exception ex)
            {
                // Covers a null or mistyped input as well as HALCON errors.
                Log.SaveError(ex);
                return false;
            }

        }
        #endregion

    }
}
