/*
 * Reads and writes settings kept in CMSResource\Config\CMS.config under the server path. These
 * cover install status, the system mailbox, site name and address, whether verification codes use
 * letters, and a global task value. All instances share one static NormalConfig, which the first
 * constructor call creates. Each getter reads one key by name.
 */
using System;
using System.Web;
using draribex.Public.Config;

namespace _garvitia.CMSResource.SourceCode.Config
{
    public class CMSConfig
    {
        /// <summary>
        /// Static, so one reader serves every CMSConfig instance for the life of the application.
        /// </summary>
        private static NormalConfig theNormalConfig;

        public CMSConfig()
        {
            // Only the first construction sets the file path. Later instances reuse the same
            // reader.
            if (theNormalConfig == null)
            {
                theNormalConfig = new NormalConfig();
                theNormalConfig.confile = ServerMapPath.getServerPath () + "CMSResource\\Config\\CMS.config";

            }
        }

        public string getisInstall()
        {
            return theNormalConfig.getValue("isinstall");
        }
        public void updateisInstall()
        {
            // Marks the system as installed by writing "1" to the isinstall key.
            theNormalConfig.setValue("isinstall","1");
        }
        public string getSystemEmail()
        {
            return theNormalConfig.getValue("systememail");
        }
        public string getSystemEmailUser()
        {
            return theNormalConfig.getValue("systememailuser");
        }
        public string getSystemEmailPassword()
        {
            return theNormalConfig.getValue("systememailpassword");
        }
        public string getSystemEmailSMTP()
        {
            return theNormalConfig.getValue("systememailsmtp");
        }

        public int getSystemEmailTimeout()
        {
            // Convert.ToInt32 gives 0 for a null value and throws FormatException for non-numeric
            // text. The same holds for the try-count getter.
            return Convert.ToInt32(theNormalConfig.getValue("systememailtimeout"));
        }

        public int getSystemEmailTryTimes()
        {
            return Convert.ToInt32(theNormalConfig.getValue("systememailtrytimes"));
        }


        public string getWebName()
        {
            return theNormalConfig.getValue("webname");
        }
        public string getWebSite()
        {
            return theNormalConfig.getValue("website");
        }
        public string getValidateCodeIsHaveLetter()
        {
            return theNormalConfig.getValue("validatecodeishaveletter");
        }
        public string getGlobalTask()
        {
            return theNormalConfig.getValue("globaltask");
        }



}
}
