namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class APPPROMOTION (Application Promotion)
    /// </summary>
    public class appPROMOTION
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
        /// PROMOTION
        /// </summary>
        public string PROMOTION { get; set; }
        /// <summary>
        /// PROMOTIONTYPE
        /// </summary>
        public string PROMOTIONTYPE { get; set; }
    }
}
