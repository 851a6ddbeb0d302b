namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class GENSTKCATEGORY (Stock Category)
    /// </summary>
    public class genSTKCATEGORY
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// COMPANY CODE
        /// </summary>
        public string CO { get; set; }
        /// <summary>
        /// CODE
        /// </summary>
        public string CODE { get; set; }
        /// <summary>
        /// DESCRIPTION
        /// </summary>
        public string DESCRIPTION { get; set; }
        /// <summary>
        /// PARENT
        /// </summary>
        public string PARENT { get; set; }
    }
}
