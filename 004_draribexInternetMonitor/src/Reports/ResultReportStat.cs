/*
 * Describes a monitored entity's state from one point in time until the next, for minute-by-minute
 * reports. Instances come only from the static factories, each pairing a Stat code with a message:
 * 0 modifysuccess, 1 modifyerror, 2 pasue, 3 replay, 4 nodata. SetTotalRecordMinute measures the
 * span up to the following stat, and GetSuccessMinute and GetErrorMinute credit that span to
 * success or error. Pause, replay and nodata spans count towards neither.
 */
using System;

namespace draribex.InternetMonitor.Reports
{
    /// <summary>
    /// 每天每分钟对应的数据
    /// </summary>
    public class ResultReportStat
    {
        /// <summary>
        /// 对应的分钟/SQL索引
        /// </summary>
        private DateTime theStatDate;
        /// <summary>
        /// 对应的分钟/SQL索引
        /// </summary>
        private int theStat = 0;
        /// <summary>
        /// modifysuccess成功,modifyerror错误,pasue暂停，replay恢复,nodata没有数据
        /// </summary>
        private string theStatMessage = "";
        /// <summary>
        /// 总记录数
        /// </summary>
        private int theTotalRecordMinute = 0;
        /// <summary>
        /// Private, so each instance is built by a factory, which sets Stat and StatMessage
        /// together.
        /// </summary>
        private ResultReportStat()
        {


        }
        /// <summary>
        /// 状态 对应的分钟/SQL索引
        /// </summary>
        public int Stat
        {
            get
            {
                return theStat;
            }
            set
            {
                theStat = value;
            }
        }
        /// <summary>
        /// 状态值   对应的分钟/SQL索引
        /// </summary>
        public string StatMessage
        {
            get
            {
                return theStatMessage;
            }
            set
            {
                theStatMessage = value;
            }
        }
        /// <summary>
        /// 当前记录的时间
        /// </summary>
        public DateTime StatDate
        {
            get
            {
                return theStatDate;
            }
            set
            {
                theStatDate = value;
            }
        }


        /// <summary>
        /// 设置总记录数
        /// </summary>
        public int TotalRecordMinute
        {
            get { return theTotalRecordMinute; }
        }

        public void SetTotalRecordMinute(ResultReportStat nResultReportStat)
        {
            // Minutes from this stat's time to the next one's: 08:00 to 08:45 gives 45.
            // Convert.ToInt32 rounds half to even, so 44.5 becomes 44, and an earlier next stat
            // gives a negative total.
            theTotalRecordMinute = Convert.ToInt32((nResultReportStat.StatDate - theStatDate).TotalMinutes);
        }

        public int GetMinute
        {
            get
            {
                // Minute of the day, so 08:45 gives 525; the date part is ignored.
                return theStatDate.Hour * 60 + theStatDate.Minute;
            }
        }



        /// <summary>
        /// Copies Stat and StatMessage onto a new time; TotalRecordMinute starts at 0 and has to be
        /// set again.
        /// </summary>
        public static ResultReportStat AddResultReportStat(ResultReportStat nResultReportStat, DateTime nDateTime)
        {
            ResultReportStat aResultReportStat = new ResultReportStat();
            aResultReportStat.StatDate = nDateTime;
            aResultReportStat.Stat = nResultReportStat.Stat;
            aResultReportStat.StatMessage = nResultReportStat.StatMessage;
            return aResultReportStat;
        }
        public static ResultReportStat SetModifySuccess(DateTime nDateTime)
        {
            ResultReportStat aResultReportStat = new ResultReportStat();
            aResultReportStat.StatDate = nDateTime;
            aResultReportStat.Stat = 0;
            aResultReportStat.StatMessage = "modifysuccess";
            return aResultReportStat;
        }
        public static ResultReportStat SetModifyError(DateTime nDateTime)
        {
            ResultReportStat aResultReportStat = new ResultReportStat();
            aResultReportStat.StatDate = nDateTime;
            aResultReportStat.Stat = 1;
            aResultReportStat.StatMessage = "modifyerror";
            return aResultReportStat;
        }
        public static ResultReportStat SetModifyPause(DateTime nDateTime)
        {
            ResultReportStat aResultReportStat = new ResultReportStat();
            aResultReportStat.StatDate = nDateTime;
            aResultReportStat.Stat = 2;
            // This message text is exactly what IsPause compares against, so the two must change
            // together.
            aResultReportStat.StatMessage = "pasue";
            return aResultReportStat;
        }
        public static ResultReportStat SetModifyRePlay(DateTime nDateTime)
        {
            ResultReportStat aResultReportStat = new ResultReportStat();
            aResultReportStat.StatDate = nDateTime;
            aResultReportStat.Stat = 3;
            aResultReportStat.StatMessage = "replay";
            return aResultReportStat;
        }
        public static ResultReportStat SetModifyNoData(DateTime nDateTime)
        {
            ResultReportStat aResultReportStat = new ResultReportStat();
            aResultReportStat.StatDate = nDateTime;
            aResultReportStat.Stat = 4;
            aResultReportStat.StatMessage = "nodata";
            return aResultReportStat;
        }
        public bool IsPause()
        {
            // Tests the message, not Stat, so a stat whose Stat was changed through the setter
            // still answers by its message.
            return theStatMessage == "pasue";
        }
        public bool IsSuccess()
        {
            return theStatMessage == "modifysuccess";
        }
        public bool IsError()
        {
            return theStatMessage == "modifyerror";
        }

        public int GetSuccessMinute()
        {
            // Returns the whole span only for a success, so a 45-minute success span yields 45;
            // any other stat yields 0.
            if (IsSuccess())
                return theTotalRecordMinute;
            else
                return 0;
        }

        public int GetErrorMinute()
        {
            if (IsError())
                return theTotalRecordMinute;
            else
                return 0;
        }
    }
}
