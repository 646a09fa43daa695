/*
 * Reads the e-mail templates, keyed by name, and serves copies with shared tags filled in.
 * EmailTemplateManager walks every loaded EmailTemplate record once in its constructor and keeps
 * title and body per name, so records loaded later are not seen. AddPublicTag registers tag and
 * value pairs that getEveryEmailTemplates applies to each copy it returns.
 */
namespace draribex.Public.Emails
{
    using System.Collections;
    using draribex.Public.PFW;

    /// <summary>
    /// 邮件模板库
    /// </summary>
    public class EmailTemplate : FullControl
    {
        public EmailTemplate()
        {
            PKey = "EmailTemplateName";
            TableName = "draribex_EmailTemplate";
            singleData = newObject();
            haveCacheObject = false;
        }

        public EmailTemplateUnit Unit
        {
            get { return (EmailTemplateUnit)singleData; }
        }

        protected override UnitClass newObject()
        {
            return new EmailTemplateUnit();
        }
    }

    /// <summary>
    /// 一个模板记录
    /// </summary>
    public class EmailTemplateUnit : UnitClass
    {
        private string theEmailTemplateName = "";
        private string theEmailTemplateTitle = "";
        private string theEmailTemplateBody = "";

        /// <summary>
        /// Read-only: values come only from load.
        /// </summary>
        public string EmailTemplateName { get { return theEmailTemplateName; } }
        public string EmailTemplateTitle { get { return theEmailTemplateTitle; } }
        public string EmailTemplateBody { get { return theEmailTemplateBody; } }

        public override void load()
        {
            if (isRowCanLoad())
            {
                if (isCanLoad("EmailTemplateName")) { theEmailTemplateName = ((string)DataRow["EmailTemplateName"]).Trim(); }
                // Only the name is trimmed, so lookups ignore outer spaces in the stored name;
                // title and body are kept exactly as stored.
                if (isCanLoad("EmailTemplateTitle")) { theEmailTemplateTitle = (string)DataRow["EmailTemplateTitle"]; }
                if (isCanLoad("EmailTemplateBody")) { theEmailTemplateBody = (string)DataRow["EmailTemplateBody"]; }
            }
        }

        public override void initPriKey()
        {
        }

        public override void insert()
        {
        }

        public override void update()
        {
        }
    }

    /// <summary>
    /// 一封邮件的标题与内容
    /// </summary>
    public class EveryEmailTemplate
    {
        private string theEmailTemplateTitle = "";
        private string theEmailTemplateBody = "";

        public string EmailTemplateTitle { get { return theEmailTemplateTitle; } set { theEmailTemplateTitle = value; } }
        public string EmailTemplateBody { get { return theEmailTemplateBody; } set { theEmailTemplateBody = value; } }
    }

    /// <summary>
    /// 模板管理：按名称取模板，并替换已登记的公共标记
    /// </summary>
    public class EmailTemplateManager
    {
        private Hashtable theTemplates = new Hashtable();
        private ArrayList thePublicTags = new ArrayList();

        public EmailTemplateManager(EmailTemplate nEmailTemplate)
        {
            // An empty table leaves the manager with no templates, so every lookup returns blank
            // text.
            if (!nEmailTemplate.isEmpty())
            {
                nEmailTemplate.firstRecord();
                do
                {
                    EveryEmailTemplate tTemplate = new EveryEmailTemplate();
                    tTemplate.EmailTemplateTitle = nEmailTemplate.Unit.EmailTemplateTitle;
                    tTemplate.EmailTemplateBody = nEmailTemplate.Unit.EmailTemplateBody;
                    // Two rows with the same name leave the later one; Hashtable compares these
                    // string keys case-sensitively.
                    theTemplates[nEmailTemplate.Unit.EmailTemplateName] = tTemplate;
                } while (nEmailTemplate.nextRecord());
            }
        }

        public void AddPublicTag(string nTag, string nValue)
        {
            // Pairs are kept in order, and a null value becomes an empty string.
            thePublicTags.Add(new string[] { nTag, nValue ?? "" });
        }

        /// <summary>
        /// 取模板的副本，公共标记已替换；没有此模板时标题与内容为空
        /// </summary>
        public EveryEmailTemplate getEveryEmailTemplates(string nName)
        {
            // A new object is returned each time, so callers can edit it without touching the
            // stored template.
            EveryEmailTemplate tTemplate = new EveryEmailTemplate();
            EveryEmailTemplate tStored = (EveryEmailTemplate)theTemplates[nName];
            if (tStored != null)
            {
                tTemplate.EmailTemplateTitle = tStored.EmailTemplateTitle;
                tTemplate.EmailTemplateBody = tStored.EmailTemplateBody;
                // Tags are replaced in the order they were added: with [Site] mapped to Shop, a
                // title Welcome to [Site] becomes Welcome to Shop, and a value containing a later
                // tag is replaced again. An empty tag makes String.Replace throw.
                foreach (string[] tTag in thePublicTags)
                {
                    tTemplate.EmailTemplateTitle = tTemplate.EmailTemplateTitle.Replace(tTag[0], tTag[1]);
                    tTemplate.EmailTemplateBody = tTemplate.EmailTemplateBody.Replace(tTag[0], tTag[1]);
                }
            }
            return tTemplate;
        }
    }
}
