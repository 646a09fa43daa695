/*
 * Handles admin actions on free domains, chosen by the "dealType" request value. Each action
 * answers with a script that shows an alert and then closes the window or goes back. DomainName
 * and DomainToUrlDeal add a lowercased name to the lawless-keyword blacklist as type 1 or type 2,
 * skipping names already listed. Del, Lock and Audit pass "FreeDomainKey" to DomainSQLCommand, and
 * Audit also reloads the record and mails its owner through EmailControl. One connection is taken
 * from WebConection after the permission check and is closed once the chosen action returns.
 */
using System;
using System.Web.UI;

using _garvitia.CMSMaster.FreeDomain.Permission;

using _garvitia.CMSResource.SourceCode.Control;

using draribex.Public.ClientDB;
using draribex.Public.Emails;
using draribex.Public.Web;
using draribex.FreeDomains;
using draribex.UserActor;

namespace _garvitia.CMSMaster.FreeDomain
{
    public class Deal : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        DBAgent theDBAgent = new DBAgent();
        draribex.FreeDomains.FreeDomain theFreeDomain = new draribex.FreeDomains.FreeDomain();
        User theUser = new User();
        LawlessKeyword theLawlessKeyword = new LawlessKeyword();
        DomainSQLCommand theDomainSQLCommand = new DomainSQLCommand();

        protected void Page_Load(object sender, EventArgs e)
        {
            _garvitia.CMSMaster.FreeDomain.Permission.CMSMasterFreeDomainCheck.Check(this);

            theDBAgent = _garvitia.CMSResource.SourceCode.WebConection.getDBAgent();

            // An unknown or missing dealType matches no case, so nothing is written and the
            // connection is simply closed. Audit stores state 2 and AuditNO stores state 4, which
            // the listing page shows as manual approval and as rejected.
            string sDealType = Request["dealType"];
            switch (sDealType)
            {
                case "DomainName":
                    { DealDomainName(Request["DomainName"].ToLower()); break; };
                case "DomainToUrlDeal":
                    { DomainToUrlDeal(Request["DomainToUrlDeal"].ToLower()); break; };
                case "Del":
                    { Del(Request["FreeDomainKey"]); break; };
                case "Lock":
                    { Lock(Request["FreeDomainKey"]); break; };
                case "Audit":
                    { Audit(Request["FreeDomainKey"], 2); break; };
                case "AuditNO":
                    { Audit(Request["FreeDomainKey"], 4); break; };
            }

            theDBAgent.close();
        }

        /// <summary>
        /// Adds a domain prefix as type 1 only when loadLawlessKeyWordName finds no record with
        /// that name. Otherwise it only reports that the name is already blacklisted.
        /// </summary>
        private void DealDomainName(string nDomainName)
        {
            theLawlessKeyword.DBAgent = theDBAgent;
            theLawlessKeyword.loadLawlessKeyWordName(nDomainName);
            if (theLawlessKeyword.isEmpty())
            {
                theLawlessKeyword.beginAdd();
                theLawlessKeyword.Unit.LawlessKeyWordName = nDomainName;
                theLawlessKeyword.Unit.LawlessKeyWordType = 1;
                theLawlessKeyword.Unit.insert();
                theLawlessKeyword.endAdd();
                theLawlessKeyword.save();

                Response.Write("<script   language='javascript'>window.alert('域名前缀已经加入到黑名单！');window.close();</script>");
            }
            else
            {
                Response.Write("<script   language='javascript'>window.alert('域名前缀已经在黑名单中，不能再加入！');window.close();</script>");
            }
        }

        /// <summary>
        /// Works like DealDomainName, but stores the forwarding domain with type 2.
        /// </summary>
        private void DomainToUrlDeal(string nDomainToUrlDeal)
        {
            theLawlessKeyword.DBAgent = theDBAgent;
            theLawlessKeyword.loadLawlessKeyWordName(nDomainToUrlDeal);
            if (theLawlessKeyword.isEmpty())
            {
                theLawlessKeyword.beginAdd();
                theLawlessKeyword.Unit.LawlessKeyWordName = nDomainToUrlDeal;
                theLawlessKeyword.Unit.LawlessKeyWordType = 2;
                theLawlessKeyword.Unit.insert();
                theLawlessKeyword.endAdd();
                theLawlessKeyword.save();

                Response.Write("<script   language='javascript'>window.alert('转发域名已经加入到黑名单！');window.close();</script>");
            }
            else
            {
                Response.Write("<script   language='javascript'>window.alert('转发域名已经在黑名单中，不能再加入！');window.close();</script>");
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws on a non-numeric key before any change is made, and a null key
        /// converts to 0.
        /// </summary>
        private void Del(string nFreeDomainKey)
        {
            theDomainSQLCommand.DBAgent = theDBAgent;
            theDomainSQLCommand.Del(Convert.ToInt32(nFreeDomainKey));
            theDomainSQLCommand.close();
            Response.Write("<script   language='javascript'>window.alert('删除完毕！');history.back();</script>");
        }

        private void Lock(string nFreeDomainKey)
        {
            theDomainSQLCommand.DBAgent = theDBAgent;
            theDomainSQLCommand.Lock(Convert.ToInt32(nFreeDomainKey));
            theDomainSQLCommand.close();
            Response.Write("<script   language='javascript'>window.alert('锁定完毕！');history.back();</script>");
        }

        /// <summary>
        /// The status is written first. The record is then reloaded by key, so the mail is built
        /// from the row and its owner after the status change.
        /// </summary>
        private void Audit(string nFreeDomainKey, int nDomainStat)
        {
            theDomainSQLCommand.DBAgent = theDBAgent;
            theDomainSQLCommand.Audit(Convert.ToInt32(nFreeDomainKey), nDomainStat);
            theDomainSQLCommand.close();

            draribex.FreeDomains.FreeDomain getFreeDomain = new draribex.FreeDomains.FreeDomain();
            getFreeDomain.DBAgent = theDBAgent;
            getFreeDomain.loadFreeDomainKey(Convert.ToInt32(nFreeDomainKey));
            EmailControl theEmailControl = new EmailControl(theDBAgent, getFreeDomain.Unit.User);
            theEmailControl.SendAduitFreeDomain(getFreeDomain);
            getFreeDomain.close();

            Response.Write("<script   language='javascript'>window.alert('审核处理完毕！');history.back();</script>");
        }
    }
}
