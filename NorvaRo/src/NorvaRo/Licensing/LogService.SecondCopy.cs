/*
 * Records timed task entries as strings in an in-memory list. Start saves a task name and the
 * current local time; EndOK or EndError then appends one line built from the start time, fixed
 * text, the task name and the elapsed TimeSpan. EndError also adds caller text at the end.
 */
using System;
using System.Collections.Generic;

namespace NorvaRo.Licensing
{
    public class LogService
    {
        private DateTime startTime;
        private string taskName;
        public List<string> LogList;

        /// <summary>
        /// Overwrites the previous name and time, so only one task is timed at a time.
        /// </summary>
        public void Start(string txt)
        {
            this.taskName = txt;
            this.startTime = DateTime.Now;
        }

        /// <summary>
        /// Without an earlier Start, startTime is default(DateTime), so the elapsed span counts
        /// from year 1.
        /// </summary>
        public void EndOK()
        {
            this.LogList.Add(string.Concat((object) this.startTime.ToString(), ("\x1CCC\x1C35\x3A8A\x3774\x5EAF\x6516\x7270\x56F9\x4ECF\x4552\x75E6\x64ED\x4C12\x29BC\x4451\x60B6\x4264\x1D30\x5C4E\x4461\x6CE8\x4F61\x152A\x33F7\x6BBE\x191F\x7175"), (object) this.taskName, (("\x27F0\x6BA9\x2C4F\x5C06\x576F\x4424\x15D7\x614E\x2155\x2F56\x5F47\x7A48\x48B6\x25EE\x4FF4\x6042")), (object) (DateTime.Now.Subtract(this.startTime))));
        }

        public void EndError(string txt)
        {
            // The caller's text goes last; a null txt adds nothing, since string concatenation
            // treats null as empty.
            this.LogList.Add(((this.startTime.ToString() + ("\x4E10\x3DB9\x6D9D\x4C66\x3EA6\x24DD\x1C37\x5401\x6617\x64CF\x5804\x6496\x68CB\x6B0C\x214E\x34EE\x4871")) + this.taskName + ("\x124A\x190E\x6F96\x71F3\x2857\x3F1C\x50F3\x4314\x7F2C\x6543\x1E65\x6AFD\x5959\x3889\x5DA6\x1F29")) + (DateTime.Now.Subtract(this.startTime)) + ("\x7DF4\x47DD\x15D1\x2242\x45EC\x51AB\x38B0\x2AC3\x6169\x2DD7\x1CCF\x7292\x50EB\x5F74\x5196\x4EAF\x3E11\x3CFD\x1D8E\x5F49\x1DE5\x1BC3\x48AE\x39B4\x6160" + txt));
        }

        public LogService()
        {
            this.LogList = new List<string>();
        }
    }
}
