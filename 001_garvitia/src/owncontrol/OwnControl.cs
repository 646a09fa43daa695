using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;  //控件设计视图使用
using System.Data;        //设计视图使用
using draribex.Public.ClientDB;
using draribex.Public.PFW;

namespace _garvitia.owncontrol
{
    /// <summary>
    /// 定义用户统计访问量代理事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void StatDatedelegate(object sender, EventArgs e);



}
