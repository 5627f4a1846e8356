/*
 * Times named actions and keeps a text log of their results. Start stores the action name and
 * clock time, and EndOK or EndError adds one line to LogList with the start time and the elapsed
 * span.
 */
using System;
using System.Collections.Generic;

namespace NorvaRo.Licensing
{
    public class LogService
    {
        DateTime startTime;
        string actionName;

        public  List<string> LogList;

        /// <summary>
        /// Only one action is tracked at a time, so calling Start again before an End overwrites
        /// the pending name and time.
        /// </summary>
        public void Start(string txt)
        {
            actionName = txt;

            startTime = DateTime.Now;
        }

        public  void EndOK()
        {
            LogList.Add(startTime.ToString() + " OK [" + actionName + "] <- " + (DateTime.Now - startTime));
        }

        public void EndError(string txt)
        {
            LogList.Add(startTime.ToString() + " Error [" + actionName + "] <- " + (DateTime.Now - startTime) + " [" + txt);
        }

        public LogService()
        {
            LogList = new List<string>();
        }
    }
}
