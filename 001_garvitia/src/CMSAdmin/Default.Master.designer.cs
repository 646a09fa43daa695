namespace _garvitia.CMSAdmin {
    
    
    public partial class Default {
        
        /// <summary>
        /// head 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        
        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// ContentPlaceHolderMaster 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderMaster;
    }
}
