namespace _garvitia.CMSAdmin.InternetMonitor.ownControl
{
    public partial class AlertGroupDetail
    {
        protected global::System.Web.UI.WebControls.HyperLink HyperLinkMonitorAlertAdd;
        protected global::System.Web.UI.WebControls.MultiView theMultiView;
        protected global::System.Web.UI.WebControls.View Viewgroup;
        protected global::System.Web.UI.WebControls.Label LabeGroupModifyTtiel;
        protected global::System.Web.UI.WebControls.TextBox TBMonitorAlertName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorMonitorAlertName;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListMonitorServerLine;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListProperty;
        protected global::System.Web.UI.WebControls.TextBox TBAlertValueMin;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorTBAlertValueMin;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorAlertValueMin;
        protected global::System.Web.UI.WebControls.TextBox TBAlertValueMax;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorAlertValueMax;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorAlertValueMax;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidatorAlertValue;
        protected global::System.Web.UI.WebControls.TextBox TBAlertSuccessTimes;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorAlertSuccessTimes;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorAlertSuccessTimes;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListIsRun;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListMessageType;
        protected global::System.Web.UI.WebControls.Label LabCreatDate;
        protected global::System.Web.UI.WebControls.Panel PanelSelectEmailAcount;
        protected global::_garvitia.CMSAdmin.Email.SelectEmailAcount theSelectEmailAcount;
        protected global::System.Web.UI.WebControls.Button ButtonGroupSave;
        protected global::System.Web.UI.WebControls.View Viewacount;
        protected global::System.Web.UI.WebControls.Panel PanelModifyEmail;
        protected global::System.Web.UI.WebControls.Label LabStat;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonListEmailAcount;
        protected global::System.Web.UI.WebControls.Label LabAlertKey;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListisActive;
        protected global::System.Web.UI.WebControls.Panel PanelDefault;
        protected global::System.Web.UI.WebControls.TextBox TBContinuErrrorCount;
        protected global::System.Web.UI.WebControls.RangeValidator RangeValidatorContinuErrrorCount;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListisSendEveryReSuccess;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListisSendReSuccess;
        protected global::System.Web.UI.WebControls.Label LabAccountCreatDate;
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;
        protected global::System.Web.UI.WebControls.Button ButtonSave;
        protected global::System.Web.UI.WebControls.View Viewtemplate;
        protected global::System.Web.UI.WebControls.Panel PanelContext;
        protected global::System.Web.UI.WebControls.Label LabContext;
        protected global::System.Web.UI.WebControls.Label LabelMonitorAlertName;
        protected global::System.Web.UI.WebControls.Label LabContextAlertCountKey;
        protected global::System.Web.UI.WebControls.DropDownList DropDownListContextType;
        protected global::System.Web.UI.WebControls.Label LabContextType;
        protected global::System.Web.UI.WebControls.MultiView MultiViewLCT;
        protected global::System.Web.UI.WebControls.View ViewLCTDefault;
        protected global::System.Web.UI.WebControls.View ViewLCTNODefault;
        protected global::System.Web.UI.WebControls.TextBox TBTemplateTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorTemplateTitle;
        protected global::System.Web.UI.WebControls.TextBox TBTemplateContext;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorTemplateContext;
        protected global::System.Web.UI.WebControls.Button ButtonContext;
    }
}
