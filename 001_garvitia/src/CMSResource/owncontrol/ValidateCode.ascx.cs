/*
 * Input box for a verification code. The host may set the public message, width and required-field
 * options before load, and Page_Load copies them onto the label, the validator and the text box.
 * CheckCode compares the typed text with the code held in Session["ValidateCodeCheck"], which is
 * stored elsewhere.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace _garvitia.CMSResource.owncontrol
{
    public class ValidateCode : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.TextBox TBValidateCode;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorValidateCode;
        protected System.Web.UI.WebControls.Label LabReflash;

        private CMSResource.SourceCode.Config.CMSConfig theCMSConfig = new CMSResource.SourceCode.Config.CMSConfig();

        #region 属性
        /// <summary>
        /// 看不清楚验证码，点击重新取新一张的替换值
        /// </summary>
        public string reflashMessage = "看不清楚验证码，点击重新取新一张";
        /// <summary>
        /// 错误验证码提示信息
        /// </summary>
        public string errorMessage = "请输入右边的验证码！";
        /// <summary>
        /// 是否显示验证码
        /// </summary>
        public bool isShowRequset = true;

        /// <summary>
        /// 验证码宽度，单位像素
        /// </summary>
        public int ValidateCodeLength = 100;

        /// <summary>
        /// 验证码是否用字母
        /// </summary>
        public bool isHaveLetter = false;


        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            this.LabReflash.Text = this.reflashMessage;
            this.RequiredFieldValidatorValidateCode.ErrorMessage = this.errorMessage;
            this.RequiredFieldValidatorValidateCode.Enabled = this.isShowRequset;
            this.TBValidateCode.Width = this.ValidateCodeLength;
            // Overwrites isHaveLetter from CMSConfig on every load, so a value set by the host
            // does not survive.
            this.isHaveLetter = System.Convert.ToBoolean(this.theCMSConfig.getValidateCodeIsHaveLetter());
        }

        /// <summary>
        /// 验证码检验
        /// </summary>
        /// <returns></returns>
        public bool CheckCode()
        {
            bool flag = false;
            // An empty box, or a missing or empty session code, returns false without clearing
            // anything.
            if (!(this.TBValidateCode.Text == "" || Session["ValidateCodeCheck"] == null || Session["ValidateCodeCheck"].ToString() == ""))
            {
                // The comparison ignores case, so typed "ab3d" matches a stored "AB3D". Whether it
                // matches or not, the session code is then emptied, so a code can pass only once;
                // a mismatch also clears the box.
                if (this.TBValidateCode.Text.ToLower() == Session["ValidateCodeCheck"].ToString().ToLower())
                {
                    Session["ValidateCodeCheck"] = "";
                    flag = true;
                }
                else
                {
                    this.TBValidateCode.Text = "";
                    Session["ValidateCodeCheck"] = "";
                }
            }
            return flag;
        }
    }
}
