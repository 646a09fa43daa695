/*
 * Deletes one mail account from the admin area, but only after checking that no network-monitor
 * alert still refers to it. The account key comes from the request, an alert lookup decides the
 * branch, and either branch answers with a small script that shows a message and then navigates
 * away. One connection is shared by the alert lookup and the delete, and it is closed at the end.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Public.ClientDB;
using draribex.Public.Emails;
using draribex.InternetMonitor.ALertEntity;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSAdmin.Email.Permission;
using _garvitia.CMSAdmin.Permission;

namespace _garvitia.CMSAdmin.Email
{
    public partial class Delete : System.Web.UI.Page
    {
        private DBAgent theDBAgent = new DBAgent();
        private EmailAcount theEmailAcount = new EmailAcount();

        protected void Page_Load(object sender, EventArgs e)
        {

            AdminCheckEmail .Check (this );


            // Convert.ToInt32 turns a missing parameter (null) into 0 and throws FormatException
            // on non-numeric text.
            int EmailAcountKey = Convert.ToInt32(Request["EmailAcountKey"]);

            theDBAgent = WebConection.getDBAgent();
            AlertAccount theAlertAccount = new AlertAccount();
            theAlertAccount.DBAgent = theDBAgent;
            theAlertAccount.LoadAlertKey(EmailAcountKey);

            // An empty alert result means nothing uses the account, so deletion can go ahead.
            // Otherwise the user is told the account is in use and is sent back.
            if (theAlertAccount.isEmpty())
            {

                theEmailAcount.DBAgent = theDBAgent;
                // The load is scoped to the logged-in user's ID, so removeRecord and save act only
                // on that user's account row.
                theEmailAcount.loadEmailAcountKey(EmailAcountKey, AdminCheck.getLoginUserID(this));
                theEmailAcount.removeRecord();

                theEmailAcount.save();
                theEmailAcount.close();

                Response.Write("<script   language='javascript'>window.alert('删除成功！');window.location.href='/CMSAdmin/Email/default.aspx'</script>");

            }
            else
            {
                Response.Write("<script   language='javascript'>window.alert('网络监控的告警邮件有用到该邮箱帐号，所以不能删除！');history.back()</script>"); 
                

            }

            theAlertAccount.close();
            theDBAgent.close();

           
            

                
            
        
        }
}
}
