/*
 * Fills a checkbox list with one user's e-mail accounts and lets the hosting page read back which
 * ones are checked. The host must set theDBAgent, and normally UserID, before Page_Load runs; if
 * theDBAgent is null the list stays empty and no query is made. Page_Load activates the agent,
 * loads the accounts for UserID, adds one item per record, and then closes both the record set and
 * the agent. IsHaveSelect and getSelect only read the list's current checked state.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;

using draribex.Public.ClientDB;
using draribex.Public.Emails;

namespace _garvitia.CMSAdmin.Email
{
    public class SelectEmailAcount : System.Web.UI.UserControl
    {
        protected CheckBoxList CheckBoxListEmailAcount;

        /// <summary>
        /// Owner whose accounts are passed to LoadUserID; it stays 0 unless the host assigns it.
        /// </summary>
        public int UserID = 0;
        public DBAgent theDBAgent;
        /// <summary>
        /// When true, every added item is checked after loading. The third ListItem constructor
        /// argument only enables items and does not check them.
        /// </summary>
        public bool IsAllSelect = true;
        private EmailAcount theEmailAcount = new EmailAcount();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (theDBAgent != null)
            {
                theDBAgent.active();
                theEmailAcount.DBAgent = theDBAgent;

                theEmailAcount.LoadUserID(UserID);
                string sOneRow = "";
                // With no records the do-while is skipped entirely, because the loop body reads
                // the current record before it advances.
                if (!theEmailAcount.isEmpty())
                {
                    do
                    {
                        sOneRow = theEmailAcount.Unit.EmailAccount;
                        // A non-empty CC address is shown in parentheses after the account, e.g.
                        // "a@x (抄送:b@x)". The item value is the account key as text.
                        if (theEmailAcount.Unit.EmailCC != "")
                        {
                            sOneRow += " (抄送:" + theEmailAcount.Unit.EmailCC + ")";
                        }
                        CheckBoxListEmailAcount.Items.Add(new ListItem(sOneRow, theEmailAcount.Unit.EmailAcountKey.ToString(), true));
                    } while (theEmailAcount.nextRecord());

                    if (IsAllSelect)
                    {
                        for (int i = 0; i <= CheckBoxListEmailAcount.Items.Count - 1; i++)
                        {
                            CheckBoxListEmailAcount.Items[i].Selected = true;
                        }
                    }
                }
                theEmailAcount.close();
                theDBAgent.close();
            }
        }

        /// <summary>
        /// Returns true as soon as the first checked item is found. An empty list returns false.
        /// </summary>
        public bool IsHaveSelect()
        {
            bool bReturn = false;
            if (CheckBoxListEmailAcount.Items.Count >= 1)
            {
                for (int i = 0; i <= CheckBoxListEmailAcount.Items.Count - 1; i++)
                {
                    if (CheckBoxListEmailAcount.Items[i].Selected)
                    {
                        bReturn = true;
                        break;
                    }
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Returns the values of the checked items, which are account keys as strings, in list
        /// order. The list is empty when nothing is checked.
        /// </summary>
        public ArrayList getSelect()
        {
            ArrayList aReturn = new ArrayList();
            if (CheckBoxListEmailAcount.Items.Count >= 1)
            {
                for (int i = 0; i <= CheckBoxListEmailAcount.Items.Count - 1; i++)
                {
                    if (CheckBoxListEmailAcount.Items[i].Selected)
                    {
                        aReturn.Add(CheckBoxListEmailAcount.Items[i].Value);
                    }
                }
            }
            return aReturn;
        }
    }
}
