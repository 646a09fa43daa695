/*
 * Keeps one static, process-wide mail queue. add appends a SendMailEntity, and each dealSendMail
 * call sends only the oldest entry. That entry is removed in finally, so a failed send is dropped
 * while its exception still reaches the caller. Clear swaps in a new empty list.
 */
using System.Collections;
using draribex.Public.ClientDB;

namespace draribex.InternetMonitor.Emails
{
    public class SendMailObserver
    {

        public static ArrayList SendMailQueue = new ArrayList();
        public static void add(SendMailEntity nSendMailEntity)
        {
            SendMailQueue.Add(nSendMailEntity);
        }
        public static void Clear()
        {
            SendMailQueue = new ArrayList();
        }
        public bool IsEmpty()
        {
            return SendMailQueue.Count == 0;
        }
        public void dealSendMail(DBAgent nDBAgent)
        {
            if (!this.IsEmpty())
            {
                try
                {
                    SendMailEntity nSendMail = (SendMailEntity)SendMailQueue[0];
                    nSendMail.sendMail(nDBAgent);

                    nSendMail = null;
                }
                finally
                {
                    SendMailQueue.RemoveAt(0);
                }

            }

        }
    }
}
