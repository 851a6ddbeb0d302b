namespace MeldaZa.Models
{
    /// <summary>
    /// Refers to genProgressHDR in Genesis Info
    /// </summary>
    public class genVIPProgress
    {
        // Table attributes
        public int RECID { get; set; }

        public string CODE { get; set; }

        public string CO { get; set; }

        public string DESCRIPTION { get; set; }

        public int LEVEL { get; set; }

        /// <summary>
        /// Nothing here keeps LEVEL within MAXLEVEL.
        /// </summary>
        public int MAXLEVEL { get; set; }

        /// <summary>
        /// SEQNO carries no ordering rule in this class.
        /// </summary>
        public int SEQNO { get; set; }
    }
}
