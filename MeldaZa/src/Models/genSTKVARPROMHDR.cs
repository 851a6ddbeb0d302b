namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSTKVARPROMHDR (Stock Variation Promotions)
    /// </summary>
    public class genSTKVARPROMHDR
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// CO
        /// </summary>
        public string CO { get; set; }
        /// <summary>
        /// BRANCH
        /// </summary>
        public string BRANCH { get; set; }
        /// <summary>
        /// VarPromNo
        /// </summary>
        public string VarPromNo { get; set; }
        /// <summary>
        /// DESCRIPTION
        /// </summary>
        public string DESCRIPTION { get; set; }
        /// <summary>
        /// FROMDATE
        /// </summary>
        public string FROMDATE { get; set; }
        /// <summary>
        /// TODATE
        /// </summary>
        public string TODATE { get; set; }
        /// <summary>
        /// VarPromType
        /// </summary>
        public string VarPromType { get; set; }
        /// <summary>
        /// Status
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// VIPProgressLevel
        /// </summary>
        public string VIPProgressLevel { get; set; }
    }
}
