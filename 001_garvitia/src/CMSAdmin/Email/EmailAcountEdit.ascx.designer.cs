namespace _garvitia.CMSAdmin.Email {
    
    
    public partial class EmailAcountEdit {
        
        /// <summary>
        /// LabModifyType 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label LabModifyType;
        
        /// <summary>
        /// TBEmailAccount 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TBEmailAccount;
        
        /// <summary>
        /// RequiredFieldValidatorTBEmailAccount 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorTBEmailAccount;
        
        /// <summary>
        /// RegularExpressionValidatorTBEmailAccount 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorTBEmailAccount;
        
        /// <summary>
        /// TBEmailSMTP 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TBEmailSMTP;
        
        /// <summary>
        /// TBEmailPassword 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TBEmailPassword;
        
        /// <summary>
        /// TBEmailCC 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox TBEmailCC;
        
        /// <summary>
        /// CustomValidator 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;
        
        /// <summary>
        /// ButtonSave 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button ButtonSave;
    }
}
