/*
 * Accumulates key/value pairs into one string by chaining each new record onto the previous one.
 */
using System;

namespace draribex.InternetMonitor.MonitorEntityResults
{
    public class MultiResultRecord
    {
        private String theKeyValueString="";
        public String KeyValueString
        {
            get { return theKeyValueString; }
        }
        public String EndTag = "##END##";
        /// <summary>
        /// With previous text "a#=#1", key "b" and value "2" the result is "a#=#1##END##b#=#2";
        /// with no previous record it is just "b#=#2". EndTag here always holds its initial value,
        /// since field initializers run before this body.
        /// </summary>
        public MultiResultRecord(MultiResultRecord nMultiResultRecord, String nKey, String nValue)
        {
            if (nMultiResultRecord != null)
            {
                theKeyValueString = nMultiResultRecord.KeyValueString + EndTag;
            }
            theKeyValueString = theKeyValueString + nKey + "#=#" + nValue;
        }
        
    }
}
