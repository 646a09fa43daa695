/*
 * Shows visits per IP for one day in the statistics admin. The first load shows today; a date
 * picked in the SelectDate control or a change of the PV radio button redraws the view. deal loads
 * per-IP counts as PV or UV for the current site id, gets the day's total, and turns both into
 * XML. It renders that XML as an HTML table and a 3D pie chart. HFDate keeps the shown date across
 * postbacks, so the radio handler redraws the same day.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using draribex.Public.Function;
using draribex.Public.ClientDB;
using draribex.Count;
using draribex.Count.Module;
using draribex.Count.Chart;
using _garvitia.CMSResource.SourceCode;
using _garvitia.CMSResource.SourceCode.Config;


namespace _garvitia.admin.counts
{
    public class IP : System.Web.UI.Page
    {
        protected owncontrol.SelectDate theSelectDate;
        protected Label LabChar;
        protected RadioButton RadioButtonPV;
        protected RadioButton RadioButtonUV;
        protected Label LabPVUP;
        protected Label LabHtml;
        protected HiddenField HFDate;

        protected void Page_Load(object sender, EventArgs e)
        {
            CMSAdmin.counts.Permission.AdminCheckCount.Check(this);

            // Attached on every load, postbacks included, so the control's date event reaches
            // controldeal.
            theSelectDate.StatDateEvent += new owncontrol.StatDatedelegate(controldeal);

            if (!IsPostBack)
            {
                // Stored with DateTime.ToString and parsed back by Convert.ToDateTime in
                // RadioButtonPV_CheckedChanged, so both use the same culture.
                this.HFDate.Value = DateTime.Now.ToString();
                deal(DateTime.Now);
            }

        }
        private void controldeal(object sender, EventArgs e)
        {
            this.HFDate.Value = theSelectDate.selectDatetime.ToString();
            deal(theSelectDate.selectDatetime);
        }

        /// <summary>
        /// Opens its own connection, so each call, whether from first load, date pick or radio
        /// change, rebuilds the table and chart from scratch.
        /// </summary>
        private void deal(DateTime nDealDate)
        {
            DBAgent ndb = new DBAgent();
            ndb = WebConection.getDBAgent();

            CountIP nCountIP = new CountIP();
            nCountIP.DBAgent = ndb;
            // UV is the default mode and PV is used only when RadioButtonPV is checked. The mode
            // string picks the loader and is also passed to the total query and to getDateXML.
            string sttype = "UV";
            if (RadioButtonPV.Checked == true)
            {
                sttype = "PV";
                nCountIP.loadDate(nDealDate, CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
            }
            else
            {
                nCountIP.loadDateUV(nDealDate, CMSAdmin.counts.Permission.AdminCheckCount.getWid(this));
            }

            LabPVUP.Text = sttype;

            CountIPSQLCommand nCountSQLCommand = new CountIPSQLCommand();
            nCountSQLCommand.DBAgent = ndb;
            // The day's total for the chosen mode is handed to getDateXML together with the mode.
            int PVorUV = nCountSQLCommand.gettotalPVUV(nDealDate, CMSAdmin.counts.Permission.AdminCheckCount.getWid(this), sttype);

            string nxml = nCountIP.getDateXML(sttype, PVorUV);

            DataSet noutxmlds = new DataSet();
            // The XML is read into a DataSet, and its first table supplies the "field", "V" and
            // "per" columns used for the rows.
            noutxmlds.ReadXml(System.Xml.XmlReader.Create(new System.IO.StringReader(nxml)));

            DataTable noutxmltable = noutxmlds.Tables[0];
            string showhtml = "";
            // With zero rows, showhtml stays empty and LabHtml is cleared.
            if (noutxmltable.Rows.Count >= 1)
            {
                for (int i = 0; i <= noutxmltable.Rows.Count - 1; i++)
                {
                    showhtml += "<tr>";
                    showhtml += "<td>";
                    showhtml += noutxmltable.Rows[i]["field"].ToString();
                    showhtml += "</td>";
                    showhtml += "<td>";
                    if (sttype == "PV")
                    {
                        showhtml += noutxmltable.Rows[i]["V"].ToString();
                    }else
                        {
                             showhtml +=noutxmltable.Rows[i]["V"].ToString();
                        }
                    showhtml += "</td>";
                    showhtml += "<td>";
                    if (sttype == "PV")
                    {
                        showhtml +=noutxmltable.Rows[i]["per"].ToString();
                    }
                    else
                    {
                        showhtml +=noutxmltable.Rows[i]["per"].ToString();
                    }
                    showhtml += "</td>";
                    showhtml += "</tr>";
                }
            }

            this.LabHtml.Text = showhtml;

            CountIPChart nAllSourceChart = new CountIPChart();
            // The same XML string feeds the chart through CreatIPChart, rendered with the Pie3D
            // chart at 700 by 400 under the id "myFirst".
            this.LabChar.Text = InfoSoftGlobal.FusionCharts.RenderChartHTML(
                    "/CMSResource/FusionCharts/Pie3D.swf", "",
                    nAllSourceChart.CreatIPChart(nxml), "myFirst", "700", "400", false);

            // The IP record set is closed before the connection it uses.
            nCountIP.close();

            ndb.close();
        }


        protected void RadioButtonPV_CheckedChanged(object sender, EventArgs e)
        {
            deal(Convert.ToDateTime(this.HFDate.Value));
        }

        protected void Page_PreInit(Object sender, EventArgs e)
        {
            // Sets the MasterPageFile two levels up, on the master of this page's master.
            this.Page.Master.Master.MasterPageFile = new MasterConfig().getDefaultMaster();
        }
    }
}
