namespace _garvitia.CMSAdmin.Email {
    
    
    public partial class _default {
        
        /// <summary>
        /// theEmailAcountEdit 控件。
        /// </summary>
        protected global::_garvitia.CMSAdmin.Email.EmailAcountEdit theEmailAcountEdit;
    }
}
