/*
 * Reads message templates from template.config and caches them after expanding three shared
 * fragments. The fragments and the template cache are static, so every instance shares them. Each
 * constructor call, however, creates a new NormalConfig for the static reader. getTemplateResult
 * builds a key from its arguments, reads the value on a cache miss, replaces the
 * ${timeout_result}, ${monitorobject_detail} and ${monitoralert_detail} placeholders and stores
 * the result. refresh rereads the file and rebuilds both the cache and the fragments.
 */
using System;
using System.Collections;
using draribex.Public.Config;

namespace draribex.InternetMonitor.Config
{
    public class TemplateConfig
    {
        private static Hashtable TemplateConfigValue = new Hashtable();
        private static NormalConfig theNormalConfig;


        public TemplateConfig()
        {
            theNormalConfig = new NormalConfig();
            // The file is named template.config, in the configuration folder under the current
            // path.
            theNormalConfig.confile = ServerMapPath.getCurrentPath() + ServerMapPath.ConfigFilePath + "\\template.config";

            // Fragments are read only while still empty, so the first instance fixes them until
            // refresh reads them again.
            if (timeout_result == "") timeout_result = getTimeoutResult();
            if (monitorobject_detail == "") monitorobject_detail = getMonitorObjectDetail();
            if (monitoralert_detail == "") monitoralert_detail = getMonitorAlertDetail();
        }

        /// <summary>
        /// Reloads the file, and with it the fragments and the cached templates.
        /// </summary>
        public void refresh()
        {
            theNormalConfig.refreshConfig();
            // Replacing the table drops every expanded template, so each key is read and expanded
            // again on its next request.
            TemplateConfigValue = new Hashtable();
            timeout_result = getTimeoutResult();
            monitorobject_detail = getMonitorObjectDetail();
            monitoralert_detail = getMonitorAlertDetail();
        }


        private static string timeout_result = "";
        private static string monitorobject_detail = "";
        private static string monitoralert_detail = "";


        public string getTemplateResult(string nalertType, string ncontextType, string nresultType, string nTorC)
        {
            // The key takes its parts in the order alert, result, context, T-or-C. Called with
            // ("email","html","error","T"), it looks up "email_error_html_T".
            string keyname = nalertType + "_" + nresultType + "_" + ncontextType + "_" + nTorC;

            string strvalue = "";
            lock (TemplateConfigValue.SyncRoot)
            {
                if (TemplateConfigValue.ContainsKey(keyname))
                {
                    strvalue = TemplateConfigValue[keyname].ToString();
                }
                else
                {
                    strvalue = theNormalConfig.getValue(keyname);

                    // Placeholders are expanded with the fragment values current at first read,
                    // and the cached text does not change until refresh runs.
                    strvalue = strvalue.Replace("${timeout_result}", timeout_result);
                    strvalue = strvalue.Replace("${monitorobject_detail}", monitorobject_detail);
                    strvalue = strvalue.Replace("${monitoralert_detail}", monitoralert_detail);

                    // The expanded text is cached on first use. Lookup and add run under the
                    // table's lock.
                    TemplateConfigValue.Add(keyname, strvalue);
                }
            }

            return strvalue;
        }


        private string getTimeoutResult()
        {

            return theNormalConfig.getValue("timeout_result");
        }

        private string getMonitorObjectDetail()
        {

            return theNormalConfig.getValue("monitorobject_detail");
        }

        private string getMonitorAlertDetail()
        {

            return theNormalConfig.getValue("monitoralert_detail");
        }
    }


}
