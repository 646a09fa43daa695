/*
 * Master page for the statistics section. It builds the side menu links and the site selector, and
 * offers a manual refresh of today's figures. In manual-count mode the "ajax" query value,
 * filtered and defaulting to "true", is kept in a hidden field. That value then shapes every menu
 * URL, which points through dealday.aspx with the target page in a "page" parameter. The site list
 * holds the sites the logged-in user has rights to, and the entry for the session's current site
 * ID is preselected. Choosing another site sends the browser to defaultSubmit.aspx with the new
 * site ID.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Count.Config;
using draribex.Public.Function;
using draribex.Public.ClientDB;
using draribex.Count.Module;
using draribex.Count.Control;
using _garvitia.CMSResource.SourceCode.Config;
using _garvitia.CMSAdmin.counts.Permission;
using _garvitia.CMSAdmin.Permission;
using draribex.Public.Log;
using _garvitia.CMSResource.SourceCode;

namespace _garvitia.count
{
    public partial class count : System.Web.UI.MasterPage
    {
        private CountConfig theCountConfig = new CountConfig();
        private WebFormFunction theWebFormFunction = new WebFormFunction();

        protected string mainpath = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            
            string ajax = "";



            if (theCountConfig.IsManuCount())
            {
                if (this.Request.QueryString["ajax"] != null)
                {
                    // The raw query value passes through the shared SQL filter before it is stored
                    // or put into URLs.
                    ajax = draribex.Public.Web.SQLFilter.Filter1Common(this.Request.QueryString["ajax"]);
                }

                // A missing or filtered-out value defaults to "true", so HDajax always holds a
                // value in manual mode.
                if (ajax == "")
                {
                    ajax = "true";
                }

                HDajax.Value = ajax;

            }

            if (!this.IsPostBack)
            {
                //设置导航位置
                mainpath = "dealday.aspx";

                // ajax is non-empty only in manual mode. For example, with ajax=false the overview
                // link becomes dealday.aspx?ajax=false&page=main.aspx. Outside manual mode it
                // becomes dealday.aspx?page=main.aspx.
                if (ajax != "")
                {
                    mainpath += "?ajax=" + HDajax.Value + "&page=";
                }
                else
                {
                    mainpath += "?page=";
                
                
                }
            

            
                // Menu items are found by their label text, and child items by position. A renamed
                // label makes FindItem return null and throws here, and reordered children get the
                // wrong links.
                MenuCount.FindItem("统计概况").NavigateUrl = mainpath+"main.aspx";
                MenuCount.FindItem("搜索引擎分析").ChildItems[0].NavigateUrl =mainpath+"se.aspx";
                MenuCount.FindItem("搜索引擎分析").ChildItems[1].NavigateUrl = mainpath + "keywords.aspx";
                MenuCount.FindItem("时段分析").ChildItems[0].NavigateUrl  =mainpath+  "last.aspx";
                MenuCount.FindItem("时段分析").ChildItems[1].NavigateUrl = mainpath + "time.aspx";
                 MenuCount.FindItem("时段分析").ChildItems[2].NavigateUrl = mainpath + "day.aspx";
                 MenuCount.FindItem("访问分析").ChildItems[0].NavigateUrl = mainpath + "UrlFrom.aspx";
                 MenuCount.FindItem("访问分析").ChildItems[1].NavigateUrl = mainpath + "UrlFromDetail.aspx";
                 MenuCount.FindItem("访问分析").ChildItems[2].NavigateUrl = mainpath + "UrlCome.aspx";
                 MenuCount.FindItem("访问分析").ChildItems[3].NavigateUrl = mainpath + "UrlComeDetail.aspx";
                 MenuCount.FindItem("访客详细").ChildItems[0].NavigateUrl = mainpath + "Area.aspx";
                 MenuCount.FindItem("访客详细").ChildItems[1].NavigateUrl = mainpath + "ip.aspx";
                 MenuCount.FindItem("访客详细").ChildItems[2].NavigateUrl = mainpath + "Client.aspx";
                 MenuCount.FindItem("统计配置").NavigateUrl = mainpath + "Setting.aspx";

                 // The refresh button shows only in manual mode when ajax is "false". In every
                 // other case it is hidden.
                 if (theCountConfig.IsManuCount())
                 {
                     if (HDajax.Value == "false")
                     {
                         ButReflash.Visible = true;
                     }
                     else
                     {
                         ButReflash.Visible = false;
                     }

                 }
                 else
                 {
                     this.ButReflash.Visible = false;

                 }

                 //设置站点选择


                 DBAgent theDBAgent = new DBAgent();

                 theDBAgent = WebConection.getDBAgent();

                 CountSite theCountSite = new CountSite();
                 theCountSite.DBAgent = theDBAgent;
                 theCountSite.loadAllHavePower(AdminCheck.getLoginUserID(this.Page));

                 // The list is cleared and refilled only when the user has at least one site. Each
                 // item shows "name(url)" and carries the site ID as its value.
                 if (!theCountSite.isEmpty())
                 {
                     DropDownListSiteName.Items.Clear();
                     do
                     {
                         DropDownListSiteName.Items.Add(new ListItem(theCountSite.Unit.siteName + "(" + theCountSite.Unit.siteUrl + ")", theCountSite.Unit.wid));

                     } while (theCountSite.nextRecord());
                 }

                 theCountSite.close();



                 theDBAgent.close();


                 // getWid redirects to the statistics home page when no site is chosen. Otherwise
                 // the item whose value matches the session site ID is selected.
                 this.DropDownListSiteName.SelectedIndex = (int)theWebFormFunction.DropDownListSelect(this.DropDownListSiteName,AdminCheckCount.getWid(this.Page));

            }

            


        }

        protected void ButReflash_Click(object sender, EventArgs e)
        {
            // Recounts today's figures for the current site. Any failure is logged under the
            // message "更新当天出错" instead of reaching the user.
            try
            {
                DBAgent theDBAgent = new DBAgent();

                theDBAgent = WebConection.getDBAgent();

                CountPage theCountPage = new CountPage();
                theCountPage.DBAgent = theDBAgent;
                theCountPage.Count(DateTime.Now,AdminCheckCount.getWid(this.Page));

                theDBAgent.close();

            }
            catch (Exception ex)
            {
                AlertLog.setError(ex, "更新当天出错");


            }
        }

        public string getVersionString()
        {
            return CMSVersions.getCountVersionString();
        }
        protected void DropDownListSiteName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ajax=true is always added, so after switching sites the menus use the ajax form
            // whatever the earlier setting was.
            string url = "/CMSAdmin/Count/defaultSubmit.aspx?wid=" + this.DropDownListSiteName.SelectedValue+"&ajax=true";



            this.Page.Response.Redirect(url);
        }
}
}
