namespace _garvitia.admins.counts
{
    public partial class _default
    {
        protected global::System.Web.UI.WebControls.Label LabSiteName;
        protected global::System.Web.UI.WebControls.Label LabstartData;
        protected global::System.Web.UI.WebControls.Label LabtotalDays;
        protected global::System.Web.UI.WebControls.Label LabChar;
        protected global::System.Web.UI.WebControls.Label LabPV;
        protected global::System.Web.UI.WebControls.Label LabUV;
        protected global::System.Web.UI.WebControls.Label LabIP;
        protected global::System.Web.UI.WebControls.Label LabYCPV;
        protected global::System.Web.UI.WebControls.Label LabYCUV;
        protected global::System.Web.UI.WebControls.Label LabYCIP;
        protected global::System.Web.UI.WebControls.Label LabYPV;
        protected global::System.Web.UI.WebControls.Label LabYUV;
        protected global::System.Web.UI.WebControls.Label LabYIP;
        protected global::System.Web.UI.WebControls.Label LabgjPV;
        protected global::System.Web.UI.WebControls.Label LabgjUV;
        protected global::System.Web.UI.WebControls.Label LabgjIP;
        protected global::System.Web.UI.WebControls.Label LabaveragePV;
        protected global::System.Web.UI.WebControls.Label LabaverageUV;
        protected global::System.Web.UI.WebControls.Label LabaverageIP;
        protected global::System.Web.UI.WebControls.Label LabMonthPV;
        protected global::System.Web.UI.WebControls.Label LabMonthUV;
        protected global::System.Web.UI.WebControls.Label LabMonthIP;
        protected global::System.Web.UI.WebControls.Label LabtotalPV;
        protected global::System.Web.UI.WebControls.Label LabtotalUV;
        protected global::System.Web.UI.WebControls.Label LabtotalIP;
        protected global::System.Web.UI.WebControls.Label LabmaxPV;
        protected global::System.Web.UI.WebControls.Label LabmaxUV;
        protected global::System.Web.UI.WebControls.Label LabmaxIP;
        protected global::System.Web.UI.WebControls.Label LabmaxPVData;
        protected global::System.Web.UI.WebControls.Label LabmaxUVData;
        protected global::System.Web.UI.WebControls.Label LabmaxIPData;
        protected global::System.Web.UI.WebControls.Label LabOldClient;
        protected global::System.Web.UI.WebControls.Label LabaverageAccess;
        protected global::System.Web.UI.WebControls.Label LabOldClientPersend;
        protected global::System.Web.UI.WebControls.Label LabDateaveragePV;
    }
}
