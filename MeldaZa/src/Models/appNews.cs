namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class APPNEWS (Application News)
    /// </summary>
    public class appNEWS
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// CODE
        /// </summary>
        public string CODE { get; set; }
        /// <summary>
        /// TITLE
        /// </summary>
        public string TITLE { get; set; }
        /// <summary>
        /// AUTHOR
        /// </summary>
        public string AUTHOR { get; set; }
        /// <summary>
        /// BODY
        /// </summary>
        public string BODY { get; set; }
        /// <summary>
        /// NEWSDATE
        /// </summary>
        public string NEWSDATE { get; set; }
        /// <summary>
        /// NEWSTIME
        /// </summary>
        public string NEWSTIME { get; set; }
        /// <summary>
        /// SUMMARY
        /// </summary>
        public string SUMMARY { get; set; }
    }
}
