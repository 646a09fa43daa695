/*
 * Keeps one process-wide server line key in a static field, initially empty; the setter stores the
 * given value untrimmed.
 */
using System;
using draribex.Public.PFW;
using System.Data.SqlClient;
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.Lines
{
   public class MonitorServerLine
   {
       private static string theServerLineKey = "";
       public static void setServerLineKey(String nServerLineKey)
       {
           theServerLineKey =nServerLineKey;
       }
       public static String  getServerLineKey()
       {
           return theServerLineKey;
       }
       
   }
}
