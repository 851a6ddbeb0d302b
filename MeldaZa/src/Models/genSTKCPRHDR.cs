namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSTKCPRHDR (Stock Combined Promotions)
    /// </summary>
    public class genSTKCPRHDR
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
        /// CPRNO
        /// </summary>
        public string CPRNO { get; set; }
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
        /// CPRTYPE
        /// </summary>
        public string CPRTYPE { get; set; }
        /// <summary>
        /// SCALE
        /// </summary>
        public string SCALE { get; set; }
        /// <summary>
        /// PriceRule
        /// </summary>
        public string PriceRule { get; set; }
        /// <summary>
        /// OnlineRange
        /// </summary>
        public string OnlineRange { get; set; }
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
