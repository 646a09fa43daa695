/*
 * On first load, reads a comma-separated list of keys from the admin config. For each key it adds
 * a child item under the "管理" item of the MenuCount menu, using the text found under "menu_" plus
 * that key. Postbacks skip this block and leave the menu as it is.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace _garvitia.CMSAdmin
{
    public class CMSAdmin : System.Web.UI.MasterPage 
    {
        protected System.Web.UI.WebControls.Menu MenuCount;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolderCMSAdmin;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                _garvitia.CMSResource.SourceCode.Config.CMSAdminConfig theConfig = new _garvitia.CMSResource.SourceCode.Config.CMSAdminConfig();
                string strMenu = theConfig.getMenu();
                // Splits on ','. For example "a,b" gives keys "a" and "b"; an empty setting gives
                // one empty key, which is then looked up as "menu_".
                string[] arraryMenu = strMenu.Split(System.Convert.ToChar(","));
                string strMenuName = "";
                // FindItem matches a value path, so a top-level item must have the value "管理". If
                // none does, theItem is null and the Add below throws.
                System.Web.UI.WebControls.MenuItem theItem = this.MenuCount.FindItem("管理");
                for (int i = 0; i <= arraryMenu.Length - 1; i++)
                { 
                    strMenuName = theConfig.getMenuValue("menu_" + arraryMenu[i]);
                    // The MenuItem arguments are text, value, image URL and navigate URL. The
                    // looked-up name serves as both text and value, and the raw key becomes the
                    // link target.
                    theItem.ChildItems.Add(new System.Web.UI.WebControls.MenuItem(strMenuName, strMenuName, "", arraryMenu[i]));
                }
            }
        }

    }
}
