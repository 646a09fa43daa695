/*
 * Installs the CMS into a database given by server, name, user and password. TestBataBase only
 * tries the connection. Install runs the configured SQL scripts except those the caller lists,
 * then creates the administrator through the installer's own agent. It then rewrites settings in
 * web.config and only after that marks the CMS installed, so an exception in an earlier step
 * leaves that flag unchanged. Both methods configure one shared TableInstall, and the
 * constructor's Page is used only to create the DBWebUserLogin for the administrator.
 */
using System;
using System.Web.UI;
namespace _garvitia.CMSResource.SourceCode
{
    public class InstallCMS
    {
        Page thePage;
        public InstallCMS(Page nPage)
        {
            this.thePage = nPage;
        }

        private draribex.Public.Web.TableInstall theTableInstall = new draribex.Public.Web.TableInstall();

        private draribex.Public.Web.WebConfigControl theWebConfigControl = new draribex.Public.Web.WebConfigControl();

        /// <summary>
        /// 测试数据库
        /// </summary>
        public string TestBataBase(string nServer, string nName, string nUser, string nPassword)
        {
            theTableInstall.DataBaseServer = nServer;
            theTableInstall.DataBaseName = nName;
            theTableInstall.DataBaseUser = nUser;
            theTableInstall.DataBasePassword = nPassword;
            // Returns the message string from TestDataBaseConnect; nothing is installed.
            return theTableInstall.TestDataBaseConnect();
        }


        /// <summary>
        ///新安装 
        /// </summary>
        public void Install( string nServer, string nName, string nUser, string nPassword, string nadmin, string nadminPW, System.Collections.ArrayList nNOSQL)
        {
            //初始化表安装
            theTableInstall.DataBaseServer = nServer;
            theTableInstall.DataBaseName = nName;
            theTableInstall.DataBaseUser = nUser;
            theTableInstall.DataBasePassword = nPassword;

            _garvitia.CMSResource.SourceCode.Config.CMSConfig theCMSConfig = new Config.CMSConfig();
            _garvitia.CMSResource.SourceCode.Config.InstallConfig theInstallConfig = new Config.InstallConfig();
            theTableInstall.InstallLine = theInstallConfig.getInstallLine(); //改变安装函数的分隔符

            //执行安装
            System.Collections.ArrayList SQLFile = theInstallConfig.getSQLFile();

            if (SQLFile.Count >= 1)
            {
                // Whole-file scripts go through InstallTable and always run before the second
                // list, which goes through InstallTableEveryLine. Entries are file names resolved
                // under ~/CMSAdmin/Install/.
                for (int i = 0; i <= SQLFile.Count - 1; i++)
                {
                    //判断是否为不安装的脚本
                    if (!isInNOSQL(SQLFile[i].ToString(), nNOSQL))
                    {
                        theTableInstall.InstallTable(System.Web.HttpContext.Current.Server.MapPath("~/CMSAdmin/Install/") + SQLFile[i].ToString());
                    }
                }
            }

            SQLFile = theInstallConfig.getSQLFileLine();
            if (SQLFile.Count >= 1)
            {
                for (int i = 0; i <= SQLFile.Count - 1; i++)
                {
                    //判断是否为不安装的脚本
                    if (!isInNOSQL(SQLFile[i].ToString(), nNOSQL))
                    {
                        theTableInstall.InstallTableEveryLine(System.Web.HttpContext.Current.Server.MapPath("~/CMSAdmin/Install/") + SQLFile[i].ToString());
                    }
                }
            }
            //执行安装结束

            //创建管理员

            draribex.UserActor.DBWebUserLogin theDBWebUserLogin = new draribex.UserActor.DBWebUserLogin(thePage);
            //绑定数据库操作代理器
            theDBWebUserLogin.DBAgent = theTableInstall.DBAgent;
            // Uses the installer's agent so the account is written to the database that was just
            // set up.
            theDBWebUserLogin.NewUser(nadmin, nadminPW, "");

            //创建管理员结束

            //更新配置文件
            string targetWebConfig = System.Web.HttpContext.Current.Server.MapPath("~/web.config");
            // The connection string stored under "cmsmssql" is the installer's DBdriver value.
            // Writing web.config normally makes ASP.NET restart the application.
            theWebConfigControl.UpdateDataBaseString(targetWebConfig, "cmsmssql", theTableInstall.DBAgent.DBdriver);
            theWebConfigControl.UpdateDataBaseString(targetWebConfig, "cmsdbype", "1");
            theWebConfigControl.UpdateLog4netConfig(targetWebConfig, System.Web.HttpContext.Current.Server.MapPath("~/CMSAdmin/Install/log4net.xml"));
            theWebConfigControl.UpdateSessionState(targetWebConfig);
            //更新配置文件结束

            //标识系统已经安装
            theCMSConfig.updateisInstall();
            //标识系统已经安装

        }
        /// <summary>
        /// 判断此脚本是否为不安装的脚本
        /// </summary>
        private bool isInNOSQL(string nsql, System.Collections.ArrayList nNOSQL)
        {
            // Case-insensitive exact name match: "Data.SQL" is skipped when the list holds
            // "data.sql", and an empty list skips nothing. nNOSQL must not be null.
            bool flag = false;
            if (nNOSQL.Count >= 1)
            {
                for (int i = 0; i <= nNOSQL.Count - 1; i++)
                {
                    if (nsql.ToLower() == nNOSQL[i].ToString().ToLower())
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;

        }
    }
}
