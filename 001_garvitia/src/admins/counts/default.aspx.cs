namespace _garvitia.admins.counts
{ 
    using System;
    using System.Transactions;
    using InfoSoftGlobal;

    using draribex.Count.Module;
    using draribex.Count.Chart;
    using _garvitia.CMSAdmin.counts.Permission;
    using draribex.Public.ClientDB;

    public partial class _default : System.Web.UI.Page
    {
        /// <summary>
        /// Every query below uses the same site id from AdminCheckCount.getWid and a single shared
        /// agent. That agent is closed last, after all modules are done.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            AdminCheckCount.Check(this);
            DBAgent theDBAgent = new DBAgent();
            // Replaces the new agent with the shared one from WebConection, which every module
            // below receives.
            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();
            CountSite theCountSite = new draribex.Count.Module.CountSite();
            theCountSite.DBAgent=theDBAgent;
            theCountSite.loadwid(AdminCheckCount.getWid(this));
            //网站统计
            CountDate theCountDate = new CountDate();
            theCountDate.DBAgent = theDBAgent;
            theCountDate.loadCountDate(DateTime.Now, AdminCheckCount.getWid(this));

            // Today's CountDate is attached to the site unit before any site figures are read.
            theCountSite.Unit.TodayCountDate=theCountDate;
            LabSiteName.Text = theCountSite.Unit.siteName;
            int totalDays = theCountSite.Unit.runDays;
            LabtotalDays.Text = totalDays.ToString();


            //总统计与当天统计
            LabPV.Text = theCountDate.Unit.PV.ToString();
            LabUV.Text = theCountDate.Unit.UV.ToString();
            LabIP.Text = theCountDate.Unit.IP.ToString();
            LabtotalPV.Text = theCountSite.Unit.totalPV.ToString();
            LabtotalUV.Text = theCountSite.Unit.totalUV.ToString();
            LabtotalIP.Text = theCountSite.Unit.totalIP.ToString();
            // The "0.0" format rounds to one decimal, so 2.36 shows as "2.4". The "0.00" format on
            // the next line shows 2.346 as "2.35".
            LabaverageAccess.Text = theCountDate.Unit.averageAccess.ToString("0.0");
            LabDateaveragePV.Text = theCountDate.Unit.averagePage.ToString("0.00");
            LabOldClient.Text = theCountDate.Unit.oldClient.ToString();
            LabOldClientPersend.Text = theCountDate.Unit.oldClientPersend.ToString("0.0");
            //历史最高统计
            LabmaxPV.Text = theCountSite.Unit.maxPV.ToString();
            // The "d" format is the short date pattern of the current culture.
            LabmaxPVData.Text = theCountSite.Unit.maxPVData.ToString("d");
            LabmaxUV.Text = theCountSite.Unit.maxUV.ToString();
            LabmaxUVData.Text = theCountSite.Unit.maxUVData.ToString("d");
            LabmaxIP.Text = theCountSite.Unit.maxIP.ToString();
            LabmaxIPData.Text = theCountSite.Unit.maxIPData.ToString("d");
            //历史平均统计
            LabaveragePV.Text = theCountSite.Unit.averagePV.ToString();
            LabaverageUV.Text = theCountSite.Unit.averageUV.ToString();
            LabaverageIP.Text = theCountSite.Unit.averageIP.ToString();
            LabstartData.Text = theCountSite.Unit.startData.ToString("d");
       

            //昨天统计
            CountDate YesdayCountDate = new CountDate();
            YesdayCountDate.DBAgent = theDBAgent;
            YesdayCountDate.loadCountDate(DateTime.Now.AddDays(-1),AdminCheckCount.getWid(this));
            LabYPV.Text = YesdayCountDate.Unit.PV.ToString();
            LabYUV.Text = YesdayCountDate.Unit.UV.ToString();
            LabYIP.Text = YesdayCountDate.Unit.IP.ToString();
     

            //本月统计
            CountMonth theCountMonth = new CountMonth();
            theCountMonth.DBAgent = theDBAgent;
            theCountMonth.loadDate(DateTime.Now, AdminCheckCount.getWid(this));
            // Today's count is added to the month figure. For example, a month PV of 1200 and a
            // today PV of 80 show as 1280.
            LabMonthPV.Text = (theCountMonth.Unit.PV + theCountDate.Unit.PV).ToString();
            LabMonthUV.Text = (theCountMonth.Unit.UV + theCountDate.Unit.UV).ToString();
            LabMonthIP.Text = (theCountMonth.Unit.IP + theCountDate.Unit.IP).ToString();


            //昨天当前统计
            MuiltTableSQLCommand theMultiForCountPVSQLCommand = new MuiltTableSQLCommand();
            theMultiForCountPVSQLCommand.DBAgent = theDBAgent;
            // These come from separate SQL command helpers for yesterday's date, not from
            // yesterdayCountDate.
            int resultPV = theMultiForCountPVSQLCommand.getCurrentPV(DateTime.Now.AddDays(-1), AdminCheckCount.getWid(this));
            LabYCPV.Text = resultPV.ToString();

            CountUVSQLCommand theCountUVSQLCommand = new CountUVSQLCommand();
            theCountUVSQLCommand.DBAgent = theDBAgent;
            int resultUV = theCountUVSQLCommand.getCurrentUV(DateTime.Now.AddDays(-1), AdminCheckCount.getWid(this));
            LabYCUV.Text = resultUV.ToString();

            CountIPSQLCommand theCountIPSQLCommand = new CountIPSQLCommand();
            theCountIPSQLCommand.DBAgent = theDBAgent;
            int resultIP = theCountIPSQLCommand.getCurrentIP(DateTime.Now.AddDays(-1), AdminCheckCount.getWid(this));
            LabYCIP.Text = resultIP.ToString();


            //今天统计
            theCountSite.Unit.YesterdayCountDate = YesdayCountDate;
            // Runs only after both the today and yesterday CountDate objects are attached to the
            // site unit.
            theCountSite.Unit.GuessToday();
            LabgjPV.Text = theCountSite.Unit.GuessPV.ToString();
            LabgjUV.Text = theCountSite.Unit.GuessUV.ToString();
            LabgjIP.Text = theCountSite.Unit.GuessIP.ToString();

            // These three modules are closed before the chart, but the shared agent stays open for
            // the 30-day load.
            theCountSite.close();
            theCountDate.close();
            YesdayCountDate.close();

            //曲线图

            theCountDate.DBAgent = theDBAgent;
            // The closed theCountDate object is used again. Its agent is set again above, and it
            // now loads the 30-day series that Creat30DateChart turns into the line chart.
            theCountDate.load30Date(AdminCheckCount.getWid(this));

            CountDateChart theCountDateChart = new CountDateChart();
            // The MSLine chart is drawn at 700 by 400 from the 30-day data.
            LabChar.Text = FusionCharts.RenderChartHTML(
                      "/CMSResource/FusionCharts/MSLine.swf", "", theCountDateChart.Creat30DateChart(theCountDate),
                      "myFirst", "700", "400", false);

            theCountDate.close();
            theDBAgent.close();
        }

        /// <summary>
        /// 动态修改母版页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreInit(object sender,
 EventArgs e)
        {
            _garvitia.CMSResource.SourceCode.Config.MasterConfig theMasterConfig = new _garvitia.CMSResource.SourceCode.Config.MasterConfig();
            // As in the other count pages, this sets the master's master, so two levels of master
            // pages are required.
            this.Page.Master.Master.MasterPageFile = theMasterConfig.getDefaultMaster();
        }

    }
}
