namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSTKDEPT (Stock Department)
    /// </summary>
    public class genSTKDEPT
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// Company
        /// </summary>
        public string CO { get; set; }        
        /// <summary>
        /// DEFGP
        /// </summary>
        public decimal DEFGP { get; set; }        
        /// <summary>
        /// DEPTCODE
        /// </summary>
        public string DEPTCODE { get; set; }
        /// <summary>
        /// DESCRIPTION
        /// </summary>
        public string DESCRIPTION { get; set; }
        /// <summary>
        /// PRICEROUNDING
        /// </summary>
        public string PRICEROUNDING { get; set; }
    }
}
