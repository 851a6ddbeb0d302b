namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class APPBANNER (Application Banner Advertisements)
    /// </summary>
    public class appBanner
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// APPLICATION ID
        /// </summary>
        public string APPID { get; set; }
        /// <summary>
        /// CODE
        /// </summary>
        public string CODE { get; set; }
        /// <summary>
        /// DESCRIPTION
        /// </summary>
        public string DESCRIPTION { get; set; }
        /// <summary>
        /// FROMDATE
        /// </summary>
        public string FROMDATE { get; set; }        
        /// <summary>
        /// STATUS
        /// </summary>
        public string STATUS { get; set; }
        /// <summary>
        /// TODATE
        /// </summary>
        public string TODATE { get; set; }
    }
}
