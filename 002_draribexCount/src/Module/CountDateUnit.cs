/*
 * Holds one day's set of counters for a site, read from a database row and exposed through
 * properties. load() is the only method here that fills the fields. It copies each column into its
 * private field, one column at a time, and only when the base class reports that both the row and
 * that column can be loaded; any field it skips keeps its earlier value. Most properties just get
 * and set their field. Five getters compute their values from the stored counters: averageAccess,
 * averagePage, oldClientPersend, otherAccess and otherIP. Those results change whenever PV, UV, IP
 * or their parts are set.
 */
namespace draribex.Count.Module
{
    #region
    using System;
    #endregion
    /// <summary>
    /// 统计单元类
    /// </summary>
    public class CountDateUnit : draribex.Public.PFW.UnitClass
    {
        /// <summary>
        /// 站点内码
        /// </summary>
        private string thewid;
        /// <summary>
        /// 年统计数
        /// </summary>
        private int theyearCount = 0;
        /// <summary>
        /// 月统计数
        /// </summary>
        private int themonthCount = 0;
        /// <summary>
        /// 日统计数
        /// </summary>
        private int thedayCount = 0;
        /// <summary>
        /// 浏览量
        /// </summary>
        private int thePV = 0;
        /// <summary>
        /// 登陆用户
        /// </summary>
        private int theUV = 0;
        /// <summary>
        /// IP数
        /// </summary>
        private int theIP = 0;
        /// <summary>
        /// 新客户，老客户人数
        /// </summary>
        private int theoldClient = 0;
        /// <summary>
        /// 平均访问频率
        /// </summary>
        private double theaverageAccess = 0;
        /// <summary>
        /// 直接输入地址登陆数
        /// </summary>
        private int thedirectAccess = 0;
        /// <summary>
        /// 搜索引擎登陆数
        /// </summary>
        private int theSE = 0;
        /// <summary>
        /// 搜索引擎客户端数
        /// </summary>
        private int theSEIP = 0;
        /// <summary>
        /// 直接输入地址客户端数
        /// </summary>
        private int thedirectIP = 0;
        /// <summary>
        /// 0-1点浏览量
        /// </summary>
        private int thePVtime1 = 0;
        /// <summary>
        /// 1-2点浏览量
        /// </summary>
        private int thePVtime2 = 0;
        /// <summary>
        /// 2-3点浏览量
        /// </summary>
        private int thePVtime3 = 0;
        /// <summary>
        /// 3-4点浏览量
        /// </summary>
        private int thePVtime4 = 0;
        /// <summary>
        /// 4-5点浏览量
        /// </summary>
        private int thePVtime5 = 0;
        /// <summary>
        /// 5-6点浏览量
        /// </summary>
        private int thePVtime6 = 0;
        /// <summary>
        /// 6-7点浏览量
        /// </summary>
        private int thePVtime7 = 0;
        /// <summary>
        /// 7-8点浏览量
        /// </summary>
        private int thePVtime8 = 0;
        /// <summary>
        /// 8-9点浏览量
        /// </summary>
        private int thePVtime9 = 0;
        /// <summary>
        /// 9-10点浏览量
        /// </summary>
        private int thePVtime10 = 0;
        /// <summary>
        /// 10-11点浏览量
        /// </summary>
        private int thePVtime11 = 0;
        /// <summary>
        /// 11-12点浏览量
        /// </summary>
        private int thePVtime12 = 0;
        /// <summary>
        /// 12-13点浏览量
        /// </summary>
        private int thePVtime13 = 0;
        /// <summary>
        /// 13-14点浏览量
        /// </summary>
        private int thePVtime14 = 0;
        /// <summary>
        /// 14-15点浏览量
        /// </summary>
        private int thePVtime15 = 0;
        /// <summary>
        /// 15-16点浏览量
        /// </summary>
        private int thePVtime16 = 0;
        /// <summary>
        /// 16-17点浏览量
        /// </summary>
        private int thePVtime17 = 0;
        /// <summary>
        /// 17-18点浏览量
        /// </summary>
        private int thePVtime18 = 0;
        /// <summary>
        /// 18-19点浏览量
        /// </summary>
        private int thePVtime19 = 0;
        /// <summary>
        /// 19-20点浏览量
        /// </summary>
        private int thePVtime20 = 0;
        /// <summary>
        /// 20-21点浏览量
        /// </summary>
        private int thePVtime21 = 0;
        /// <summary>
        /// 21-22点浏览量
        /// </summary>
        private int thePVtime22 = 0;
        /// <summary>
        /// 22-23点浏览量
        /// </summary>
        private int thePVtime23 = 0;
        /// <summary>
        /// 23-0点浏览量
        /// </summary>
        private int thePVtime24 = 0;
        /// <summary>
        /// 0-1点登陆用户
        /// </summary>
        private int theUVtime1 = 0;
        /// <summary>
        /// 1-2点登陆用户
        /// </summary>
        private int theUVtime2 = 0;
        /// <summary>
        /// 2-3点登陆用户
        /// </summary>
        private int theUVtime3 = 0;
        /// <summary>
        /// 3-4点登陆用户
        /// </summary>
        private int theUVtime4 = 0;
        /// <summary>
        /// 4-5点登陆用户
        /// </summary>
        private int theUVtime5 = 0;
        /// <summary>
        /// 5-6点登陆用户
        /// </summary>
        private int theUVtime6 = 0;
        /// <summary>
        /// 6-7点登陆用户
        /// </summary>
        private int theUVtime7 = 0;
        /// <summary>
        /// 7-8点登陆用户
        /// </summary>
        private int theUVtime8 = 0;
        /// <summary>
        /// 8-9点登陆用户
        /// </summary>
        private int theUVtime9 = 0;
        /// <summary>
        /// 9-10点登陆用户
        /// </summary>
        private int theUVtime10 = 0;
        /// <summary>
        /// 10-11点登陆用户
        /// </summary>
        private int theUVtime11 = 0;
        /// <summary>
        /// 11-12点登陆用户
        /// </summary>
        private int theUVtime12 = 0;
        /// <summary>
        /// 12-13点登陆用户
        /// </summary>
        private int theUVtime13 = 0;
        /// <summary>
        /// 13-14点登陆用户
        /// </summary>
        private int theUVtime14 = 0;
        /// <summary>
        /// 14-15点登陆用户
        /// </summary>
        private int theUVtime15 = 0;
        /// <summary>
        /// 15-16点登陆用户
        /// </summary>
        private int theUVtime16 = 0;
        /// <summary>
        /// 16-17点登陆用户
        /// </summary>
        private int theUVtime17 = 0;
        /// <summary>
        /// 17-18点登陆用户
        /// </summary>
        private int theUVtime18 = 0;
        /// <summary>
        /// 18-19点登陆用户
        /// </summary>
        private int theUVtime19 = 0;
        /// <summary>
        /// 19-20点登陆用户
        /// </summary>
        private int theUVtime20 = 0;
        /// <summary>
        /// 20-21点登陆用户
        /// </summary>
        private int theUVtime21 = 0;
        /// <summary>
        /// 21-22点登陆用户
        /// </summary>
        private int theUVtime22 = 0;
        /// <summary>
        /// 22-23点登陆用户
        /// </summary>
        private int theUVtime23 = 0;
        /// <summary>
        /// 23-0点登陆用户
        /// </summary>
        private int theUVtime24 = 0;
        /// <summary>
        /// 0-1点客户端
        /// </summary>
        private int theIPtime1 = 0;
        /// <summary>
        /// 1-2点客户端
        /// </summary>
        private int theIPtime2 = 0;
        /// <summary>
        /// 2-3点客户端
        /// </summary>
        private int theIPtime3 = 0;
        /// <summary>
        /// 3-4点客户端
        /// </summary>
        private int theIPtime4 = 0;
        /// <summary>
        /// 4-5点客户端
        /// </summary>
        private int theIPtime5 = 0;
        /// <summary>
        /// 5-6点客户端
        /// </summary>
        private int theIPtime6 = 0;
        /// <summary>
        /// 6-7点客户端
        /// </summary>
        private int theIPtime7 = 0;
        /// <summary>
        /// 7-8点客户端
        /// </summary>
        private int theIPtime8 = 0;
        /// <summary>
        /// 8-9点客户端
        /// </summary>
        private int theIPtime9 = 0;
        /// <summary>
        /// 9-10点客户端
        /// </summary>
        private int theIPtime10 = 0;
        /// <summary>
        /// 10-11点客户端
        /// </summary>
        private int theIPtime11 = 0;
        /// <summary>
        /// 11-12点客户端
        /// </summary>
        private int theIPtime12 = 0;
        /// <summary>
        /// 12-13点客户端
        /// </summary>
        private int theIPtime13 = 0;
        /// <summary>
        /// 13-14点客户端
        /// </summary>
        private int theIPtime14 = 0;
        /// <summary>
        /// 14-15点客户端
        /// </summary>
        private int theIPtime15 = 0;
        /// <summary>
        /// 15-16点客户端
        /// </summary>
        private int theIPtime16 = 0;
        /// <summary>
        /// 16-17点客户端
        /// </summary>
        private int theIPtime17 = 0;
        /// <summary>
        /// 17-18点客户端
        /// </summary>
        private int theIPtime18 = 0;
        /// <summary>
        /// 18-19点客户端
        /// </summary>
        private int theIPtime19 = 0;
        /// <summary>
        /// 19-20点客户端
        /// </summary>
        private int theIPtime20 = 0;
        /// <summary>
        /// 20-21点客户端
        /// </summary>
        private int theIPtime21 = 0;
        /// <summary>
        /// 21-22点客户端
        /// </summary>
        private int theIPtime22 = 0;
        /// <summary>
        /// 22-23点客户端
        /// </summary>
        private int theIPtime23 = 0;
        /// <summary>
        /// 23-0点客户端
        /// </summary>
        private int theIPtime24 = 0;
        /// <summary>
        /// 统计日
        /// </summary>
        private System.DateTime thecountDate;
        /// <summary>
        /// 站点内码
        /// </summary>
        public string wid
        {
            // Returns whatever load() or the setter last stored. On a freshly built unit that is
            // null, because thewid has no initializer.
            get
            {
                return this.thewid;
            }
            set
            {
                this.thewid = value;
            }
        }
        /// <summary>
        /// 统计日
        /// </summary>
        public DateTime countDate
        {
            // Until load() or the setter assigns it, thecountDate holds default(DateTime), which
            // is DateTime.MinValue, since the field has no initializer.
            get
            {
                return this.thecountDate;
            }
            set
            {
                this.thecountDate = value;
            }
        }
        /// <summary>
        /// 年统计数
        /// </summary>
        public int yearCount
        {
            // This is a stored value only. Nothing in this class adds up monthCount or dayCount to
            // get it, so it holds exactly what the row or the setter provided.
            get
            {
                return this.theyearCount;
            }
            set
            {
                this.theyearCount = value;
            }

        }
        /// <summary>
        /// 月统计数
        /// </summary>
        public int monthCount
        {
            // This is an independent stored counter. It has no tie in this class to yearCount or
            // dayCount, and starts at 0 until loaded or set.
            get
            {
                return this.themonthCount;
            }
            set
            {
                this.themonthCount = value;
            }
        }
        /// <summary>
        /// 日统计数
        /// </summary>
        public int dayCount
        {
            // This is an independent stored counter. It starts at 0 and changes only through
            // load() or this setter.
            get
            {
                return this.thedayCount;
            }
            set
            {
                this.thedayCount = value;
            }
        }
        /// <summary>
        /// 浏览量
        /// </summary>
        public int PV
        {
            // PV is the divisor of averageAccess and oldClientPersend. Changing it changes what
            // both of those getters return, even though neither of their own fields changes.
            get
            {
                return this.thePV;
            }
            set
            {
                this.thePV = value;
            }
        }
        /// <summary>
        /// 登陆用户
        /// </summary>
        public int UV
        {
            // UV is the divisor of averagePage and the value that otherAccess subtracts from.
            // Setting it changes both of those derived results.
            get
            {
                return this.theUV;
            }
            set
            {
                this.theUV = value;
            }
        }
        /// <summary>
        /// IP数
        /// </summary>
        public int IP
        {
            // IP is the value that otherIP subtracts SEIP and directIP from. Raising it by one
            // raises otherIP by one.
            get
            {
                return this.theIP;
            }
            set
            {
                this.theIP = value;
            }
        }

        /// <summary>
        /// 平均访问频率
        /// </summary>
        public double averageAccess
        {
            // The getter does not return the stored field. It returns the stored total divided by
            // PV, so the property means a per-PV average while the field holds a sum.
            get
            {
                // When PV is zero, the getter returns 0 instead of dividing. A double division by
                // zero would give infinity or NaN rather than an exception.
                if (this.thePV != 0)
                {
                    // theaverageAccess is already a double, so the division is floating point. For
                    // example, a stored 10 with PV 4 gives 2.5, and a stored 300 with PV 150 gives
                    // 2.0.
                    return this.theaverageAccess * 1.0 / this.thePV;
                }
                else
                {
                    return 0;
                }

            }
            // The setter stores the raw total and not the average. Setting 10 while PV is 5 makes
            // the getter read back 2, so a caller who sets and then gets will not see the same
            // number.
            set
            {
                this.theaverageAccess = value;
            }
        }
        /// <summary>
        /// 平均每次访问浏览量
        /// </summary>
        public double averagePage
        {
            // This value is computed only, with no setter and no field. It is PV divided by UV,
            // with 0 when UV is zero.
            get
            {
                if (this.theUV != 0)
                {
                    // Multiplying the int PV by 1.0 makes the division floating point. PV 7 over
                    // UV 2 gives 3.5. Plain int division would truncate that to 3.
                    return this.thePV * 1.0 / this.theUV;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 新客户，老客户人数
        /// </summary>
        public int oldClient
        {
            // This is stored only. oldClientPersend reads it as the numerator of its percentage.
            get
            {
                return this.theoldClient;
            }
            set
            {
                this.theoldClient = value;
            }
        }
        /// <summary>
        /// 新客户，老客户比率
        /// </summary>
        public double oldClientPersend
        {
            // This is a percentage derived from oldClient against PV, not against UV or IP. It
            // returns 0 when PV is zero, so an empty day reads as 0 percent rather than failing.
            get
            {
                if (this.thePV != 0)
                {
                    // The multiply by 1.0 happens before the divide, so the ratio is not
                    // truncated. oldClient 30 with PV 120 gives 30.0/120 = 0.25, times 100 = 25.0.
                    return this.theoldClient * 1.0 / this.thePV * 100;
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 直接输入地址登陆数
        /// </summary>
        public int directAccess
        {
            // This is one of the two parts that otherAccess subtracts from UV.
            get
            {
                return this.thedirectAccess;
            }
            set
            {
                this.thedirectAccess = value;
            }
        }
        /// <summary>
        /// 搜索引擎登陆
        /// </summary>
        public int SE
        {
            // This is the second part that otherAccess subtracts from UV, together with
            // directAccess.
            get
            {
                return this.theSE;
            }
            set
            {
                this.theSE = value;
            }
        }
        /// <summary>
        /// 其他方式登陆数
        /// </summary>
        public int otherAccess {
            // This value is computed only, with no setter. It is the remainder of UV after
            // directAccess and SE are taken out.
            get
            {
                // There is no clamp at zero. UV 10 with directAccess 6 and SE 7 gives -3, so
                // callers must not assume the result is non-negative unless the stored counters
                // keep their sum within UV.
                return this.theUV - this.thedirectAccess - this.theSE;
            }
           
        }
        /// <summary>
        /// 搜索引擎客户端
        /// </summary>
        public int SEIP
        {
            // This is one of the two parts that otherIP subtracts from IP.
            get
            {
                return this.theSEIP;
            }
            set
            {
                this.theSEIP = value;
            }
        }
        /// <summary>
        /// 直接输入地址客户端数
        /// </summary>
        public int directIP
        {
            // This is the second part that otherIP subtracts from IP, together with SEIP.
            get
            {
                return this.thedirectIP;
            }
            set
            {
                this.thedirectIP = value;
            }
        }
        /// <summary>
        ///其他客户端数
        /// </summary>
        public int otherIP
        {
            // This value is computed only, with no setter. It is the remainder of IP after SEIP
            // and directIP are removed.
            get
            {
                // This uses plain int subtraction with no lower bound. IP 50 with SEIP 20 and
                // directIP 12 gives 18, and a sum of parts larger than IP gives a negative result.
                return this.theIP - this.theSEIP - this.thedirectIP;
            }
          
        }

        #region  浏览量时间分段统计
        /// <summary>
        /// The 24 PV slots are numbered from 1, so slot n holds the count for the hour starting at
        /// n-1. PVtime1 is the first hour of the day. Each slot is a plain stored value, filled by
        /// load() from the column with the same name.
        /// </summary>
        public int PVtime1
        {
            get
            {
                return this.thePVtime1;
            }
            set
            {
                this.thePVtime1 = value;
            }
        }

        /// <summary>
        /// This is the second hourly slot. Like every slot, it is independent of PV: nothing here
        /// keeps the 24 slots summing to the daily total.
        /// </summary>
        public int PVtime2
        {
            get
            {
                return this.thePVtime2;
            }
            set
            {
                this.thePVtime2 = value;
            }
        }
        public int PVtime3
        {
            get
            {
                return this.thePVtime3;
            }
            set
            {
                this.thePVtime3 = value;
            }
        }
        public int PVtime4
        {
            get
            {
                return this.thePVtime4;
            }
            set
            {
                this.thePVtime4 = value;
            }
        }
        public int PVtime5
        {
            get
            {
                return this.thePVtime5;
            }
            set
            {
                this.thePVtime5 = value;
            }
        }
        public int PVtime6
        {
            get
            {
                return this.thePVtime6;
            }
            set
            {
                this.thePVtime6 = value;
            }
        }
        public int PVtime7
        {
            get
            {
                return this.thePVtime7;
            }
            set
            {
                this.thePVtime7 = value;
            }
        }
        public int PVtime8
        {
            get
            {
                return this.thePVtime8;
            }
            set
            {
                this.thePVtime8 = value;
            }
        }
        public int PVtime9
        {
            get
            {
                return this.thePVtime9;
            }
            set
            {
                this.thePVtime9 = value;
            }
        }
        public int PVtime10
        {
            get
            {
                return this.thePVtime10;
            }
            set
            {
                this.thePVtime10 = value;
            }
        }
        public int PVtime11
        {
            get
            {
                return this.thePVtime11;
            }
            set
            {
                this.thePVtime11 = value;
            }
        }
        public int PVtime12
        {
            get
            {
                return this.thePVtime12;
            }
            set
            {
                this.thePVtime12 = value;
            }
        }
        /// <summary>
        /// Slot 13 is the hour that starts at 12, following the n-1 offset.
        /// </summary>
        public int PVtime13
        {
            get
            {
                return this.thePVtime13;
            }
            set
            {
                this.thePVtime13 = value;
            }
        }

        public int PVtime14
        {
            get
            {
                return this.thePVtime14;
            }
            set
            {
                this.thePVtime14 = value;
            }
        }
        public int PVtime15
        {
            get
            {
                return this.thePVtime15;
            }
            set
            {
                this.thePVtime15 = value;
            }
        }
        public int PVtime16
        {
            get
            {
                return this.thePVtime16;
            }
            set
            {
                this.thePVtime16 = value;
            }
        }
        public int PVtime17
        {
            get
            {
                return this.thePVtime17;
            }
            set
            {
                this.thePVtime17 = value;
            }
        }
        public int PVtime18
        {
            get
            {
                return this.thePVtime18;
            }
            set
            {
                this.thePVtime18 = value;
            }
        }
        public int PVtime19
        {
            get
            {
                return this.thePVtime19;
            }
            set
            {
                this.thePVtime19 = value;
            }
        }
        public int PVtime20
        {
            get
            {
                return this.thePVtime20;
            }
            set
            {
                this.thePVtime20 = value;
            }
        }
        public int PVtime21
        {
            get
            {
                return this.thePVtime21;
            }
            set
            {
                this.thePVtime21 = value;
            }
        }
        public int PVtime22
        {
            get
            {
                return this.thePVtime22;
            }
            set
            {
                this.thePVtime22 = value;
            }
        }
        public int PVtime23
        {
            get
            {
                return this.thePVtime23;
            }
            set
            {
                this.thePVtime23 = value;
            }
        }
        /// <summary>
        /// This is the last PV slot. No property in this class adds the 24 slots together, so any
        /// total across hours has to be computed by the caller.
        /// </summary>
        public int PVtime24
        {
            get
            {
                return this.thePVtime24;
            }
            set
            {
                this.thePVtime24 = value;
            }
        }
        #endregion
        #region  登陆用户时间分段统计
        /// <summary>
        /// The UV hourly slots use the same numbering as the PV slots, with slot n covering the
        /// hour that starts at n-1. Each is loaded from the column of the same name.
        /// </summary>
        public int UVtime1
        {
            get
            {
                return this.theUVtime1;
            }
            set
            {
                this.theUVtime1 = value;
            }
        }
        public int UVtime2
        {
            get
            {
                return this.theUVtime2;
            }
            set
            {
                this.theUVtime2 = value;
            }
        }
        public int UVtime3
        {
            get
            {
                return this.theUVtime3;
            }
            set
            {
                this.theUVtime3 = value;
            }
        }
        public int UVtime4
        {
            get
            {
                return this.theUVtime4;
            }
            set
            {
                this.theUVtime4 = value;
            }
        }
        public int UVtime5
        {
            get
            {
                return this.theUVtime5;
            }
            set
            {
                this.theUVtime5 = value;
            }
        }
        public int UVtime6
        {
            get
            {
                return this.theUVtime6;
            }
            set
            {
                this.theUVtime6 = value;
            }
        }
        public int UVtime7
        {
            get
            {
                return this.theUVtime7;
            }
            set
            {
                this.theUVtime7 = value;
            }
        }
        public int UVtime8
        {
            get
            {
                return this.theUVtime8;
            }
            set
            {
                this.theUVtime8 = value;
            }
        }
        public int UVtime9
        {
            get
            {
                return this.theUVtime9;
            }
            set
            {
                this.theUVtime9 = value;
            }
        }
        public int UVtime10
        {
            get
            {
                return this.theUVtime10;
            }
            set
            {
                this.theUVtime10 = value;
            }
        }
        public int UVtime11
        {
            get
            {
                return this.theUVtime11;
            }
            set
            {
                this.theUVtime11 = value;
            }
        }
        public int UVtime12
        {
            get
            {
                return this.theUVtime12;
            }
            set
            {
                this.theUVtime12 = value;
            }
        }
        /// <summary>
        /// Slot 13 covers the hour from 12 to 13, following the same offset as the PV slots.
        /// </summary>
        public int UVtime13
        {
            get
            {
                return this.theUVtime13;
            }
            set
            {
                this.theUVtime13 = value;
            }
        }
        public int UVtime14
        {
            get
            {
                return this.theUVtime14;
            }
            set
            {
                this.theUVtime14 = value;
            }
        }
        public int UVtime15
        {
            get
            {
                return this.theUVtime15;
            }
            set
            {
                this.theUVtime15 = value;
            }
        }
        public int UVtime16
        {
            get
            {
                return this.theUVtime16;
            }
            set
            {
                this.theUVtime16 = value;
            }
        }
        public int UVtime17
        {
            get
            {
                return this.theUVtime17;
            }
            set
            {
                this.theUVtime17 = value;
            }
        }
        public int UVtime18
        {
            get
            {
                return this.theUVtime18;
            }
            set
            {
                this.theUVtime18 = value;
            }
        }
        public int UVtime19
        {
            get
            {
                return this.theUVtime19;
            }
            set
            {
                this.theUVtime19 = value;
            }
        }
        public int UVtime20
        {
            get
            {
                return this.theUVtime20;
            }
            set
            {
                this.theUVtime20 = value;
            }
        }
        public int UVtime21
        {
            get
            {
                return this.theUVtime21;
            }
            set
            {
                this.theUVtime21 = value;
            }
        }
        public int UVtime22
        {
            get
            {
                return this.theUVtime22;
            }
            set
            {
                this.theUVtime22 = value;
            }
        }
        public int UVtime23
        {
            get
            {
                return this.theUVtime23;
            }
            set
            {
                this.theUVtime23 = value;
            }
        }
        /// <summary>
        /// This is the final UV slot. Its sum with the other 23 is not checked against UV anywhere
        /// in this class.
        /// </summary>
        public int UVtime24
        {
            get
            {
                return this.theUVtime24;
            }
            set
            {
                this.theUVtime24 = value;
            }
        }
        #endregion
        #region  客户端时间分段统计
        /// <summary>
        /// The IP hourly slots follow the same 1-based numbering and the same one column per field
        /// loading as the PV and UV slots.
        /// </summary>
        public int IPtime1
        {
            get
            {
                return this.theIPtime1;
            }
            set
            {
                this.theIPtime1 = value;
            }
        }

        public int IPtime2
        {
            get
            {
                return this.theIPtime2;
            }
            set
            {
                this.theIPtime2 = value;
            }
        }
        public int IPtime3
        {
            get
            {
                return this.theIPtime3;
            }
            set
            {
                this.theIPtime3 = value;
            }
        }
        public int IPtime4
        {
            get
            {
                return this.theIPtime4;
            }
            set
            {
                this.theIPtime4 = value;
            }
        }
        public int IPtime5
        {
            get
            {
                return this.theIPtime5;
            }
            set
            {
                this.theIPtime5 = value;
            }
        }
        public int IPtime6
        {
            get
            {
                return this.theIPtime6;
            }
            set
            {
                this.theIPtime6 = value;
            }
        }
        public int IPtime7
        {
            get
            {
                return this.theIPtime7;
            }
            set
            {
                this.theIPtime7 = value;
            }
        }
        public int IPtime8
        {
            get
            {
                return this.theIPtime8;
            }
            set
            {
                this.theIPtime8 = value;
            }
        }
        public int IPtime9
        {
            get
            {
                return this.theIPtime9;
            }
            set
            {
                this.theIPtime9 = value;
            }
        }
        public int IPtime10
        {
            get
            {
                return this.theIPtime10;
            }
            set
            {
                this.theIPtime10 = value;
            }
        }
        public int IPtime11
        {
            get
            {
                return this.theIPtime11;
            }
            set
            {
                this.theIPtime11 = value;
            }
        }
        public int IPtime12
        {
            get
            {
                return this.theIPtime12;
            }
            set
            {
                this.theIPtime12 = value;
            }
        }
        /// <summary>
        /// Slot 13 covers the hour that starts at 12.
        /// </summary>
        public int IPtime13
        {
            get
            {
                return this.theIPtime13;
            }
            set
            {
                this.theIPtime13 = value;
            }
        }

        public int IPtime14
        {
            get
            {
                return this.theIPtime14;
            }
            set
            {
                this.theIPtime14 = value;
            }
        }
        public int IPtime15
        {
            get
            {
                return this.theIPtime15;
            }
            set
            {
                this.theIPtime15 = value;
            }
        }
        public int IPtime16
        {
            get
            {
                return this.theIPtime16;
            }
            set
            {
                this.theIPtime16 = value;
            }
        }
        public int IPtime17
        {
            get
            {
                return this.theIPtime17;
            }
            set
            {
                this.theIPtime17 = value;
            }
        }
        public int IPtime18
        {
            get
            {
                return this.theIPtime18;
            }
            set
            {
                this.theIPtime18 = value;
            }
        }
        public int IPtime19
        {
            get
            {
                return this.theIPtime19;
            }
            set
            {
                this.theIPtime19 = value;
            }
        }
        public int IPtime20
        {
            get
            {
                return this.theIPtime20;
            }
            set
            {
                this.theIPtime20 = value;
            }
        }
        public int IPtime21
        {
            get
            {
                return this.theIPtime21;
            }
            set
            {
                this.theIPtime21 = value;
            }
        }
        public int IPtime22
        {
            get
            {
                return this.theIPtime22;
            }
            set
            {
                this.theIPtime22 = value;
            }
        }
        public int IPtime23
        {
            get
            {
                return this.theIPtime23;
            }
            set
            {
                this.theIPtime23 = value;
            }
        }
        /// <summary>
        /// This is the final IP slot. As with the other hourly groups, there is no total property
        /// and no consistency check against IP.
        /// </summary>
        public int IPtime24
        {
            get
            {
                return this.theIPtime24;
            }
            set
            {
                this.theIPtime24 = value;
            }
        }
        #endregion
        /// <summary>
        /// 重载初始化主键
        /// </summary>
        public override void initPriKey()
        {
        
        }
        /// <summary>
        /// 载入数据
        /// </summary>
        public sealed override void load()
        {
            // When the row cannot be loaded, the whole body is skipped and every field keeps its
            // previous value. On a new unit those values are the zero initializers.
            if (this.isRowCanLoad())
            {
                // Each column is guarded on its own. A row that has only some of the columns
                // updates those fields and leaves the others as they were, so loading a partial
                // row into a reused unit can mix values from two rows.
                if (this.isCanLoad("wid"))
                {
                    // The explicit string cast takes the column's value as stored. Casting a boxed
                    // non-string, such as a DBNull, throws InvalidCastException.
                    this.thewid = (string)this.DataRow["wid"];
                }
                if (this.isCanLoad("countDate"))
                {
                    // Unboxing to DateTime needs the column value to be a boxed DateTime exactly.
                    // Any other type throws instead of converting.
                    this.thecountDate = (DateTime)this.DataRow["countDate"];
                }
                if (this.isCanLoad("yearCount"))
                {
                    // Unboxing with (int) needs a boxed Int32. A column delivered as long, short
                    // or decimal throws InvalidCastException rather than being converted. The same
                    // holds for every int column below.
                    this.theyearCount = (int)this.DataRow["yearCount"];
                }
                if (this.isCanLoad("monthCount"))
                {
                    this.themonthCount = (int)this.DataRow["monthCount"];
                }
                if (this.isCanLoad("dayCount"))
                {
                    this.thedayCount = (int)this.DataRow["dayCount"];
                }
                if (this.isCanLoad("PV"))
                {
                    this.thePV = (int)this.DataRow["PV"];
                }
                if (this.isCanLoad("UV"))
                {
                    this.theUV = (int)this.DataRow["UV"];
                }
                if (this.isCanLoad("IP"))
                {
                    this.theIP = (int)this.DataRow["IP"];
                }
                // averageAccess goes into the raw total field and not through the property, so
                // after loading, the getter returns this value divided by PV.
                if (this.isCanLoad("averageAccess"))
                {
                    // The value is unboxed as int and then widened into the double field. The
                    // column must therefore hold a boxed Int32, and the loaded total is always a
                    // whole number.
                    this.theaverageAccess = (int)this.DataRow["averageAccess"];
                }
                if (this.isCanLoad("directAccess"))
                {
                    this.thedirectAccess = (int)this.DataRow["directAccess"];
                }
                // The key passed here is "oldclient" in lowercase, unlike the property name
                // oldClient. That lowercase spelling is what both the guard and the indexer look
                // up.
                if (this.isCanLoad("oldclient"))
                {
                    this.theoldClient = (int)this.DataRow["oldclient"];
                }
                // SE and directAccess, loaded together with UV, determine what otherAccess will
                // report.
                if (this.isCanLoad("SE"))
                {
                    this.theSE = (int)this.DataRow["SE"];
                }

                // SEIP and directIP, together with IP, determine otherIP. If only some of the
                // three load, otherIP mixes new and old values.
                if (this.isCanLoad("SEIP"))
                {
                    this.theSEIP = (int)this.DataRow["SEIP"];
                }
                if (this.isCanLoad("directIP"))
                {
                    this.thedirectIP = (int)this.DataRow["directIP"];
                }
                #region  载入浏览量时间分段统计
                // The 24 PV slot columns are read one for one into the matching fields. A missing
                // slot column leaves that slot at its earlier value.
                if (this.isCanLoad("PVtime1"))
                {
                    this.thePVtime1 = (int)this.DataRow["PVtime1"];
                }
                if (this.isCanLoad("PVtime2"))
                {
                    this.thePVtime2 = (int)this.DataRow["PVtime2"];
                }
                if (this.isCanLoad("PVtime3"))
                {
                    this.thePVtime3 = (int)this.DataRow["PVtime3"];
                }
                if (this.isCanLoad("PVtime4"))
                {
                    this.thePVtime4 = (int)this.DataRow["PVtime4"];
                }
                if (this.isCanLoad("PVtime5"))
                {
                    this.thePVtime5 = (int)this.DataRow["PVtime5"];
                }
                if (this.isCanLoad("PVtime6"))
                {
                    this.thePVtime6 = (int)this.DataRow["PVtime6"];
                }
                if (this.isCanLoad("PVtime7"))
                {
                    this.thePVtime7 = (int)this.DataRow["PVtime7"];
                }
                if (this.isCanLoad("PVtime8"))
                {
                    this.thePVtime8 = (int)this.DataRow["PVtime8"];
                }
                if (this.isCanLoad("PVtime9"))
                {
                    this.thePVtime9 = (int)this.DataRow["PVtime9"];
                }
                if (this.isCanLoad("PVtime10"))
                {
                    this.thePVtime10 = (int)this.DataRow["PVtime10"];
                }
                if (this.isCanLoad("PVtime11"))
                {
                    this.thePVtime11 = (int)this.DataRow["PVtime11"];
                }
                if (this.isCanLoad("PVtime12"))
                {
                    this.thePVtime12 = (int)this.DataRow["PVtime12"];
                }
                if (this.isCanLoad("PVtime13"))
                {
                    this.thePVtime13 = (int)this.DataRow["PVtime13"];
                }
                if (this.isCanLoad("PVtime14"))
                {
                    this.thePVtime14 = (int)this.DataRow["PVtime14"];
                }
                if (this.isCanLoad("PVtime15"))
                {
                    this.thePVtime15 = (int)this.DataRow["PVtime15"];
                }
                if (this.isCanLoad("PVtime16"))
                {
                    this.thePVtime16 = (int)this.DataRow["PVtime16"];
                }
                if (this.isCanLoad("PVtime17"))
                {
                    this.thePVtime17 = (int)this.DataRow["PVtime17"];
                }
                if (this.isCanLoad("PVtime18"))
                {
                    this.thePVtime18 = (int)this.DataRow["PVtime18"];
                }
                if (this.isCanLoad("PVtime19"))
                {
                    this.thePVtime19 = (int)this.DataRow["PVtime19"];
                }
                if (this.isCanLoad("PVtime20"))
                {
                    this.thePVtime20 = (int)this.DataRow["PVtime20"];
                }
                if (this.isCanLoad("PVtime21"))
                {
                    this.thePVtime21 = (int)this.DataRow["PVtime21"];
                }
                if (this.isCanLoad("PVtime22"))
                {
                    this.thePVtime22 = (int)this.DataRow["PVtime22"];
                }
                if (this.isCanLoad("PVtime23"))
                {
                    this.thePVtime23 = (int)this.DataRow["PVtime23"];
                }
                if (this.isCanLoad("PVtime24"))
                {
                    this.thePVtime24 = (int)this.DataRow["PVtime24"];
                }
                #endregion
                #region  载入登陆用户时间分段统计
                // The UV slots load by the same rule as the PV slots: one guarded column per
                // field, with the same names.
                if (this.isCanLoad("UVtime1"))
                {
                    this.theUVtime1 = (int)this.DataRow["UVtime1"];
                }
                if (this.isCanLoad("UVtime2"))
                {
                    this.theUVtime2 = (int)this.DataRow["UVtime2"];
                }
                if (this.isCanLoad("UVtime3"))
                {
                    this.theUVtime3 = (int)this.DataRow["UVtime3"];
                }
                if (this.isCanLoad("UVtime4"))
                {
                    this.theUVtime4 = (int)this.DataRow["UVtime4"];
                }
                if (this.isCanLoad("UVtime5"))
                {
                    this.theUVtime5 = (int)this.DataRow["UVtime5"];
                }
                if (this.isCanLoad("UVtime6"))
                {
                    this.theUVtime6 = (int)this.DataRow["UVtime6"];
                }
                if (this.isCanLoad("UVtime7"))
                {
                    this.theUVtime7 = (int)this.DataRow["UVtime7"];
                }
                if (this.isCanLoad("UVtime8"))
                {
                    this.theUVtime8 = (int)this.DataRow["UVtime8"];
                }
                if (this.isCanLoad("UVtime9"))
                {
                    this.theUVtime9 = (int)this.DataRow["UVtime9"];
                }
                if (this.isCanLoad("UVtime10"))
                {
                    this.theUVtime10 = (int)this.DataRow["UVtime10"];
                }
                if (this.isCanLoad("UVtime11"))
                {
                    this.theUVtime11 = (int)this.DataRow["UVtime11"];
                }
                if (this.isCanLoad("UVtime12"))
                {
                    this.theUVtime12 = (int)this.DataRow["UVtime12"];
                }
                if (this.isCanLoad("UVtime13"))
                {
                    this.theUVtime13 = (int)this.DataRow["UVtime13"];
                }
                if (this.isCanLoad("UVtime14"))
                {
                    this.theUVtime14 = (int)this.DataRow["UVtime14"];
                }
                if (this.isCanLoad("UVtime15"))
                {
                    this.theUVtime15 = (int)this.DataRow["UVtime15"];
                }
                if (this.isCanLoad("UVtime16"))
                {
                    this.theUVtime16 = (int)this.DataRow["UVtime16"];
                }
                if (this.isCanLoad("UVtime17"))
                {
                    this.theUVtime17 = (int)this.DataRow["UVtime17"];
                }
                if (this.isCanLoad("UVtime18"))
                {
                    this.theUVtime18 = (int)this.DataRow["UVtime18"];
                }
                if (this.isCanLoad("UVtime19"))
                {
                    this.theUVtime19 = (int)this.DataRow["UVtime19"];
                }
                if (this.isCanLoad("UVtime20"))
                {
                    this.theUVtime20 = (int)this.DataRow["UVtime20"];
                }
                if (this.isCanLoad("UVtime21"))
                {
                    this.theUVtime21 = (int)this.DataRow["UVtime21"];
                }
                if (this.isCanLoad("UVtime22"))
                {
                    this.theUVtime22 = (int)this.DataRow["UVtime22"];
                }
                if (this.isCanLoad("UVtime23"))
                {
                    this.theUVtime23 = (int)this.DataRow["UVtime23"];
                }
                if (this.isCanLoad("UVtime24"))
                {
                    this.theUVtime24 = (int)this.DataRow["UVtime24"];
                }
                #endregion
                #region  载入客户端时间分段统计
                // The IP slots load by the same rule: each column is checked and unboxed as Int32
                // on its own.
                if (this.isCanLoad("IPtime1"))
                {
                    this.theIPtime1 = (int)this.DataRow["IPtime1"];
                }
                if (this.isCanLoad("IPtime2"))
                {
                    this.theIPtime2 = (int)this.DataRow["IPtime2"];
                }
                if (this.isCanLoad("IPtime3"))
                {
                    this.theIPtime3 = (int)this.DataRow["IPtime3"];
                }
                if (this.isCanLoad("IPtime4"))
                {
                    this.theIPtime4 = (int)this.DataRow["IPtime4"];
                }
                if (this.isCanLoad("IPtime5"))
                {
                    this.theIPtime5 = (int)this.DataRow["IPtime5"];
                }
                if (this.isCanLoad("IPtime6"))
                {
                    this.theIPtime6 = (int)this.DataRow["IPtime6"];
                }
                if (this.isCanLoad("IPtime7"))
                {
                    this.theIPtime7 = (int)this.DataRow["IPtime7"];
                }
                if (this.isCanLoad("IPtime8"))
                {
                    this.theIPtime8 = (int)this.DataRow["IPtime8"];
                }
                if (this.isCanLoad("IPtime9"))
                {
                    this.theIPtime9 = (int)this.DataRow["IPtime9"];
                }
                if (this.isCanLoad("IPtime10"))
                {
                    this.theIPtime10 = (int)this.DataRow["IPtime10"];
                }
                if (this.isCanLoad("IPtime11"))
                {
                    this.theIPtime11 = (int)this.DataRow["IPtime11"];
                }
                if (this.isCanLoad("IPtime12"))
                {
                    this.theIPtime12 = (int)this.DataRow["IPtime12"];
                }
                if (this.isCanLoad("IPtime13"))
                {
                    this.theIPtime13 = (int)this.DataRow["IPtime13"];
                }
                if (this.isCanLoad("IPtime14"))
                {
                    this.theIPtime14 = (int)this.DataRow["IPtime14"];
                }
                if (this.isCanLoad("IPtime15"))
                {
                    this.theIPtime15 = (int)this.DataRow["IPtime15"];
                }
                if (this.isCanLoad("IPtime16"))
                {
                    this.theIPtime16 = (int)this.DataRow["IPtime16"];
                }
                if (this.isCanLoad("IPtime17"))
                {
                    this.theIPtime17 = (int)this.DataRow["IPtime17"];
                }
                if (this.isCanLoad("IPtime18"))
                {
                    this.theIPtime18 = (int)this.DataRow["IPtime18"];
                }
                if (this.isCanLoad("IPtime19"))
                {
                    this.theIPtime19 = (int)this.DataRow["IPtime19"];
                }
                if (this.isCanLoad("IPtime20"))
                {
                    this.theIPtime20 = (int)this.DataRow["IPtime20"];
                }
                if (this.isCanLoad("IPtime21"))
                {
                    this.theIPtime21 = (int)this.DataRow["IPtime21"];
                }
                if (this.isCanLoad("IPtime22"))
                {
                    this.theIPtime22 = (int)this.DataRow["IPtime22"];
                }
                if (this.isCanLoad("IPtime23"))
                {
                    this.theIPtime23 = (int)this.DataRow["IPtime23"];
                }
                if (this.isCanLoad("IPtime24"))
                {
                    this.theIPtime24 = (int)this.DataRow["IPtime24"];
                }
                #endregion
             
            }
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        public sealed override void insert()
        {
            if (this.isRowCanInsert())
            {
                
            }
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        public sealed override void update()
        {
            if (this.isRowCanUpdate())
            {
                
            }
        }
    }
}
