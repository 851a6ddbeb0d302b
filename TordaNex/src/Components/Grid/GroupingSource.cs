using System.Windows.Forms;

namespace TordaNex.Components.Grid
{
    /// <summary>
    /// Binding source for a grouped grid. Its DataSource holds the DataTable, which BoldGrid's
    /// updateGridTotal reads and writes back.
    /// </summary>
    public class GroupingSource : BindingSource
    {
    }
}
