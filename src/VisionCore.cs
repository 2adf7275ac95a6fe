/*
 * Holds the job model that tools run against. Each Cthread registers itself in a static list when
 * constructed and keeps outputs keyed by name and DataType. A tool finds its job by name through
 * GetJoeName, and Log appends exceptions to error.log in the program directory.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace VisionCore
{
    /// <summary>
    /// 输出的数据类型
    /// </summary>
    public enum DataType
    {
        Image,
        Double
    }

    /// <summary>
    /// 工具参数
    /// </summary>
    [Serializable]
    public class ModuleParam
    {
        public bool IsUse = true;
    }

    /// <summary>
    /// 工具基类
    /// </summary>
    [Serializable]
    public abstract class ToolBase
    {
        public ModuleParam ModuleParam = new ModuleParam();
        public string jobName;

        public abstract bool ExeModule();

        /// <summary>
        /// 所属流程
        /// </summary>
        public Cthread GetJoeName()
        {
            return Cthread.FindJobByName(jobName);
        }
    }

    /// <summary>
    /// 流程
    /// </summary>
    public class Cthread
    {
        /// <summary>
        /// This list is never cleared. FindJobByName returns the first match, so a later job with a
        /// duplicate name is never found.
        /// </summary>
        private static readonly List<Cthread> jobs = new List<Cthread>();
        /// <summary>
        /// The key pairs name with type, so "X" as Double and "X" as Image are separate entries.
        /// Adding the same pair again overwrites the value.
        /// </summary>
        private readonly Dictionary<(string, DataType), object> outPutParams = new Dictionary<(string, DataType), object>();
        public string jobName;

        public Cthread(string jobName)
        {
            this.jobName = jobName;
            jobs.Add(this);
        }

        public static Cthread FindJobByName(string jobName)
        {
            return jobs.Find(job => job.jobName == jobName);
        }

        /// <summary>
        /// 加入输出
        /// </summary>
        public void AddOutPutParam(string name, DataType dataType, object value)
        {
            outPutParams[(name, dataType)] = value;
        }

        /// <summary>
        /// 获取输出, 没有时抛出异常
        /// </summary>
        public object GeOutPutParamByName(string name, DataType dataType)
        {
            return outPutParams[(name, dataType)];
        }
    }

    /// <summary>
    /// 日志
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// 错误写入程序目录下的 error.log
        /// </summary>
        public static void SaveError(Exception ex)
        {
            // The exception's ToString includes its type name and stack trace, so a
            // KeyNotFoundException can be found in the file by name.
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error.log"), DateTime.Now + " " + ex + Environment.NewLine);
        }
    }
}
