namespace MeldaZa.Models
{
    /// <summary>
    /// DB model class APPWIDGET (Application Widget)
    /// </summary>
    public class AppWidget
    {
        /// <summary>
        /// RECORD ID
        /// </summary>
        public int RECID { get; set; }
        /// <summary>
        /// APP ID
        /// </summary>
        public string APPID { get; set; }
        /// <summary>
        /// PAGE
        /// </summary>
        public string PAGE { get; set; }
        /// <summary>
        /// DESCRIPTION
        /// </summary>
        public string DESCRIPTION { get; set; }
        /// <summary>
        /// TYPE
        /// </summary>
        public string TYPE { get; set; }
        /// <summary>
        /// DISPLAY
        /// </summary>
        public string DISPLAY { get; set; }
        /// <summary>
        /// VIEW_MORE
        /// </summary>
        public string VIEW_MORE { get; set; }
        /// <summary>
        /// LAYOUT
        /// </summary>
        public string LAYOUT { get; set; }
        /// <summary>
        /// LINE
        /// </summary>
        public int LINE { get; set; }
        /// <summary>
        /// MAX_ITEMS
        /// </summary>
        public int MAX_ITEMS { get; set; }
    }
}
