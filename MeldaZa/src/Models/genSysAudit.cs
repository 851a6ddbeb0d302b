namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSYSAUDIT (System Audit)
    /// </summary>
    public class genSysAudit
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// COMPANY
        /// </summary>
        public string CO { get; set; }
        /// <summary>
        /// BRANCH
        /// </summary>
        public string BRANCH { get; set; }
        /// <summary>
        /// MODULE CODE
        /// </summary>
        public string MODCODE { get; set; }
        /// <summary>
        /// FORM CODE
        /// </summary>
        public string FORMCODE { get; set; }
        /// <summary>
        /// ACCOUNT
        /// </summary>
        public string ACCOUNT { get; set; }
        /// <summary>
        /// STOCK CODE
        /// </summary>
        public string STOCKCODE { get; set; }
        /// <summary>
        /// LINK CODE
        /// </summary>
        public string LINKCODE { get; set; }
        /// <summary>
        /// DESCRIPTION1
        /// </summary>
        public string DESCRIPTION1 { get; set; }
        /// <summary>
        /// FIELD NAME
        /// </summary>
        public string FIELDNAME { get; set; }
        /// <summary>
        /// FIELD DESCRip
        /// </summary>
        public string FIELDDESC { get; set; }
        /// <summary>
        /// OLD TEXT
        /// </summary>
        public string OLDTEXT { get; set; }
        /// <summary>
        /// NEW TEXT
        /// </summary>
        public string NEWTEXT { get; set; }
        /// <summary>
        /// OLD VALUE
        /// </summary>
        public float OLDVALUE { get; set; }
        /// <summary>
        /// NEW VALUE
        /// </summary>
        public float NEWVALUE { get; set; }
    }
}
