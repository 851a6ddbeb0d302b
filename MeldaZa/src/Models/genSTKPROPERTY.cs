namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSTKPROPERTY (Stock Property)
    /// </summary>
    public class genSTKPROPERTY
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
        /// PROPNO
        /// </summary>
        public int PROPNO { get; set; }
        /// <summary>
        /// PROPCODE
        /// </summary>
        public string PROPCODE { get; set; }
        /// <summary>
        /// PROPDESCRIPTION
        /// </summary>
        public string PROPDESCRIPTION { get; set; }
    }
}
