namespace _garvitia.CMSAdmin.counts {
    
    
    public partial class UrlFrom {
        
        /// <summary>
        /// theSelectDate 控件。
        /// </summary>
        protected global::_garvitia.owncontrol.SelectDate theSelectDate;
        
        /// <summary>
        /// LabChart 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label LabChart;
        
        /// <summary>
        /// LabHtml 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label LabHtml;
    }
}
