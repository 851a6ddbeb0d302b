/*
 * Wraps one DataGridView in a user control with a status strip below it, holding a busy picture, a
 * status message and a row count, and adds loading, searching, highlighting, totals and column
 * sizing on top of the grid. Callers bind a DataTable, or the first table of a DataSet, through
 * LoadData or LoadDataSet. Those methods, like updateGridTotal and GridToggle, queue their work on
 * the UI thread with BeginInvoke and do nothing while the control has no handle. Several
 * inner-grid events are handled privately and re-raised as this control's own events with the
 * control as sender, and the Grid setter moves those handlers when the inner grid is swapped.
 * ResizeGrid recomputes column widths on every control resize and rows-added event. Most failures
 * are caught and written to the console or through UI_Utils.WriteLog rather than thrown to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TordaNex.Controls;
using TordaNex.Properties;

namespace TordaNex.Components.Grid
{
    /// <summary>
    /// Shown in the designer toolbox with the DataGridView icon; the visible parts, a docked grid
    /// above a docked status bar, are built in InitializeComponent.
    /// </summary>
    [ToolboxItem(true)] //Will Appear In Toolbox
    [ToolboxBitmap(typeof(DataGridView))]
    public class BoldGrid : UserControl
    {
        /// <summary>
        /// Class Member Declarations
        /// </summary>
        private List<string> currencyColumns = new List<string>();
        private List<string> numberColumns = new List<string>();
        private Dictionary<string, int> decimalColumns = new Dictionary<string, int>();
        private string ACTION;
        private DataGridView TEMP_GRID;
        private bool display_only;
        private string gridName = "Dorrezo Grid";
        private string unique_gridname = "";
        private readonly string grid_account = "";
        private string gridFilterDesc = "";
        private string default_search_column = "";
        private string last_highlight_value = "";
        private string last_search_value = "";
        private string ACTION_FILE = "";
        /// <summary>
        /// Picks which cell property BoldGrid_CellMouseEnter puts in the tooltip; by default it
        /// shows the cell value.
        /// </summary>
        private TooltipValue tooltipValue = TooltipValue.Value;
        /// <summary>
        /// Handed out per cell by BoldGrid_CellContextMenuStripNeeded; while null, right-clicking a
        /// row shows no menu.
        /// </summary>
        private ContextMenuStrip Grid_ContextMenu;
        private int resize_Width = 1000;
        private string filler_Column = ""; // The column that should stretch to fill the container, dynamically sized 

        /// <summary>
        /// Callback type for LoadData and LoadDataSet, which call it with "Done" on the UI thread
        /// once the grid is bound.
        /// </summary>
        public delegate void LoadedEvent(string msg);

        /// <summary>
        /// InitializeComponent builds the child controls and wires the grid handlers; the Grid
        /// setter later moves this same set of handlers to a replacement grid.
        /// </summary>
        public BoldGrid()
        {
            InitializeComponent();
        }

        #region Decimal Support
        /// <summary>
        /// The name collections in this region are stored and returned as given: the getter hands
        /// back the same instance, so callers can add names to it directly, and the setter replaces
        /// the instance outright, null included.
        /// </summary>
        public List<string> CurrencyNames
        {
            get
            {
                return currencyColumns;
            }

            set
            {
                currencyColumns = value;
            }
        }
        public List<string> NumberNames
        {
            get
            {
                return numberColumns;
            }

            set
            {
                numberColumns = value;
            }
        }
        public Dictionary<string, int> DecimalNames
        {
            get
            {
                return decimalColumns;
            }

            set
            {
                decimalColumns = value;
            }
        }


        #endregion

        #region Events
        //https://docs.microsoft.com/en-us/dotnet/csharp/programming-guide/statements-expressions-operators/how-to-raise-base-class-events-in-derived-classes
        //https://docs.microsoft.com/en-us/dotnet/csharp/programming-guide/events/how-to-publish-events-that-conform-to-net-framework-guidelines
        public event EventHandler DataGridSelectionChanged;

        /// <summary>
        /// Like the other events declared here, it is raised from a private handler on the inner
        /// grid with this control as sender, so subscribers see the BoldGrid and keep their
        /// subscription when the Grid setter swaps the inner grid.
        /// </summary>
        public event DataGridViewRowPrePaintEventHandler RowPrePaint;

        public event PreviewKeyDownEventHandler DataGridPreviewKeyDown;

        /// <summary>
        /// Raised only for data rows; double-clicks on the column header row, row index -1, are not
        /// passed on.
        /// </summary>
        public event DataGridViewCellEventHandler DataGridViewCellDoubleClick;

        /// <summary>
        /// Subscribers get the grid's own formatting arguments, so setting e.Value or
        /// e.FormattingApplied changes what the inner grid shows.
        /// </summary>
        public event DataGridViewCellFormattingEventHandler DataGridViewCellFormatting;

        /// <summary>
        /// Subscribers get the grid's own painting arguments; one that draws the cell itself and
        /// sets e.Handled stops the grid's default painting of that cell.
        /// </summary>
        public event DataGridViewCellPaintingEventHandler DataGridViewCellPainting;

        #endregion

        #region Public Properties
        /// <summary>
        /// Controls The Grid Busy Thread Sign (Infinity)
        /// </summary>
        private void ToggleGrid(bool status, string msg = "")
        {
            // Switches between the busy state (busy image shown, grid hidden, status bar disabled,
            // msg in the status label) and the normal state. The image changes at once, while the
            // visibility and text changes are queued with BeginInvoke when a handle exists. So two
            // calls made inside one UI callback, as LoadData makes with true then false, apply
            // their queued changes afterwards in call order, and the last message stays. Any
            // exception is swallowed.
            try
            {
                if (picStatus.Image != null)
                {
                    picStatus.Image = null;
                    picStatus.InitialImage = null;
                }

                picStatus.Image = (status ? Resources.infinity : null);

                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        picStatus.Visible = status;
                        lblStatus.Text = msg;
                        tblStatusBar.Enabled = !status;
                        this.dtGrid.Visible = !status;
                    }));
                }
                else
                {
                    picStatus.Visible = status;
                    lblStatus.Text = msg;
                    tblStatusBar.Enabled = !status;
                    this.dtGrid.Visible = !status;
                }
            }
            catch { }
        }

        // Calculates The Left Over Space In The Data Grid View Control E 128
        public int DataGridDeadSpaceWidth
        {
            get
            {
                try
                {
                    // Only visible columns are subtracted, and the result can be negative. Example:
                    // width 500 with columns 120 and 200, each with divider 1, gives 178.
                    int space = dtGrid.Width;

                    foreach (DataGridViewColumn r in dtGrid.Columns)
                    {
                        if (r.Visible)
                            space -= r.Width + r.DividerWidth;
                    }

                    return space;
                }
                catch (Exception e)
                {
                    // A failure reports 0 dead space instead of throwing to the caller.
                    Console.Error.WriteLine("{DataGridDeadSpaceWidth}:" + e.Message);
                    return 0;
                }
            }
        }

        // Calculates The Total Width Of The Data Grid View Columns
        public int DataGridWidth
        {
            get
            {
                // Sums width plus divider over the visible columns: visible columns 80 and 120
                // wide with dividers of 0 give 200. No columns, or an error, give 0. Reading it
                // has a side effect: each visible column is switched to AllCells auto-size before
                // its width is read, so the sum is the width the contents need, and the columns
                // keep that mode afterwards.
                try
                {
                    int width = 0;
                    DataGridViewColumn[] cols;

                    if (dtGrid.Columns.Count > 0)
                    {
                        cols = new DataGridViewColumn[dtGrid.Columns.Count];
                        dtGrid.Columns.CopyTo(cols, 0);

                        foreach (DataGridViewColumn c in cols)
                        {
                            if (c != null && c.Visible == true)
                            {
                                c.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                                width += c.Width + c.DividerWidth;
                            }
                        }
                    }
                    return width;
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("{DataGridWidth}:" + e.Message);
                    return 0;
                }
            }
        }

        // Finds Last Visable Column
        public int LastVisableIndex
        {
            get
            {
                // Returns the highest Index among visible columns, or -1 when none is visible or
                // on error. Index is the position in the Columns collection, not DisplayIndex, so
                // a column the user dragged elsewhere does not change the result. Example: columns
                // 0, 1 and 2 with 2 hidden give 1.
                int lastVis = -1;
                try
                {
                    DataGridViewColumn[] cols = new DataGridViewColumn[dtGrid.Columns.Count];
                    dtGrid.Columns.CopyTo(cols, 0);
                    //Find Last Visible Column
                    foreach (DataGridViewColumn c in cols)
                    {
                        if (c.Visible == true && c.Index >= lastVis)
                            lastVis = c.Index;
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("{LastVisableIndex}:" + e.Message);
                }
                return lastVis;
            }
        }

        // Grid Context Menu
        public ContextMenuStrip GridContextMenu
        {
            get
            {
                return Grid_ContextMenu;
            }

            set
            {
                // The menu is not attached to the grid here; BoldGrid_CellContextMenuStripNeeded
                // returns it per cell, so a new value takes effect on the next right-click over a
                // data row.
                this.Grid_ContextMenu = value;
                this.Invalidate();
            }
        }

        // Data Grid Control Object
        public DataGridView Grid
        {
            get
            {
                return this.dtGrid;
            }

            // The new grid takes the old one's place among the controls and its event handlers,
            // so it is the grid that is shown, loaded and searched.
            set
            {
                DataGridView old = this.dtGrid;
                // The old grid's child index is reused so the replacement sits at the same place
                // in the control order; docking is laid out by that order, which is what lets the
                // Fill-docked grid share the control with the Bottom-docked status bar.
                int index = this.Controls.GetChildIndex(old);
                this.Controls.Remove(old);
                // The handlers removed here and added below must match the ten wired in
                // InitializeComponent; a handler added there but not here stays on the old grid
                // and is missing from the new one.
                old.CellContextMenuStripNeeded -= this.BoldGrid_CellContextMenuStripNeeded;
                old.CellDoubleClick -= this.BoldGrid_CellDoubleClick;
                old.CellFormatting -= this.BoldGrid_CellFormatting;
                old.CellMouseEnter -= this.BoldGrid_CellMouseEnter;
                old.CellPainting -= this.BoldGrid_CellPainting;
                old.DataBindingComplete -= this.DataGrid_DataBindingComplete;
                old.RowPrePaint -= this.BoldGrid_RowPrePaint;
                old.RowsAdded -= this.BoldGrid_RowsAdded;
                old.SelectionChanged -= this.BoldGrid_SelectionChanged;
                old.PreviewKeyDown -= this.BoldGrid_PreviewKeyDown;
                // Settings that live only on the grid, such as those behind MultiSelect,
                // StandardTab, VirtualMode, AutoSizeRowsMode and DisplayOnly's Enabled and
                // ReadOnly, are not copied over, so they must be set again after a swap.
                this.dtGrid = value;
                value.CellContextMenuStripNeeded += this.BoldGrid_CellContextMenuStripNeeded;
                value.CellDoubleClick += this.BoldGrid_CellDoubleClick;
                value.CellFormatting += this.BoldGrid_CellFormatting;
                value.CellMouseEnter += this.BoldGrid_CellMouseEnter;
                value.CellPainting += this.BoldGrid_CellPainting;
                value.DataBindingComplete += this.DataGrid_DataBindingComplete;
                value.RowPrePaint += this.BoldGrid_RowPrePaint;
                value.RowsAdded += this.BoldGrid_RowsAdded;
                value.SelectionChanged += this.BoldGrid_SelectionChanged;
                value.PreviewKeyDown += this.BoldGrid_PreviewKeyDown;
                this.Controls.Add(value);
                this.Controls.SetChildIndex(value, index);
                this.Invalidate(); // This allows the control to redraw
            }
        }

        // How To Display Tool Tip E 435
        public TooltipValue ToolTipValue
        {
            get
            {
                return tooltipValue;
            }
            set
            {
                // Takes effect the next time the pointer enters a cell, when
                // BoldGrid_CellMouseEnter reads it.
                tooltipValue = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        // The Column Stretchs To Fill Container Size E 300
        public string Filler_Column
        {
            get
            {
                return filler_Column;
            }
            set
            {
                // The name is only stored; ResizeGrid reads it on the next control resize,
                // rows-added event or Resize_Width set, so setting it alone does not restretch the
                // columns. It also becomes the default search column, but only while that is still
                // empty, so later filler names do not replace it.
                filler_Column = value;
                // E 680
                if (String.IsNullOrEmpty(default_search_column))
                    default_search_column = filler_Column;
                this.Invalidate();
            }
        }

        // E 1946
        public int Resize_Width
        {
            get
            {
                return resize_Width;
            }
            set
            {
                // Each set runs a full ResizeGrid pass, which also resets the column auto-size
                // modes through DataGridWidth.
                resize_Width = value;
                ResizeGrid();
                this.Invalidate();
            }
        }


        /// <summary>
        /// This and the following pass-through properties read and write the inner grid directly,
        /// so their values belong to whichever grid the Grid setter last installed.
        /// </summary>
        public bool MultiSelect
        {
            get
            {
                return dtGrid.MultiSelect;
            }
            set
            {
                dtGrid.MultiSelect = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public bool StandardTab
        {
            get
            {
                return dtGrid.StandardTab;
            }
            set
            {
                dtGrid.StandardTab = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public bool VirtualMode
        {
            get
            {
                return dtGrid.VirtualMode;
            }
            set
            {
                dtGrid.VirtualMode = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        /// <summary>
        /// This name and the two below are held in fields, so unlike the grid pass-throughs they
        /// survive a Grid replacement.
        /// </summary>
        public string GridName
        {
            get
            {
                return gridName;
            }
            set
            {
                gridName = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public string UniqueGridName
        {
            get
            {
                return unique_gridname;
            }
            set
            {
                unique_gridname = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public string FilterDescription
        {
            get
            {
                return gridFilterDesc;
            }
            set
            {
                gridFilterDesc = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        /// <summary>
        /// The getter reads only the grid's color; the setter also paints the status bar and busy
        /// picture so the strip matches the grid.
        /// </summary>
        public Color BackgroundColor
        {
            get
            {
                return this.dtGrid.BackgroundColor;
            }
            set
            {
                this.dtGrid.BackgroundColor = value;
                this.tblStatusBar.BackColor = value;
                this.picStatus.BackColor = value;
            }
        }

        public bool DisplayOnly
        {
            get
            {
                return display_only;
            }
            set
            {
                // True turns the grid into a static view: it is disabled, so it takes no mouse or
                // keyboard input and the selection, key and double-click relays get nothing from
                // the user; it leaves the tab order; and it becomes read-only. False reverses all
                // three, but editing still starts only through BeginEdit, because
                // InitializeComponent sets EditMode to EditProgrammatically.
                display_only = value;
                dtGrid.Enabled = !display_only;
                dtGrid.TabStop = !display_only;
                dtGrid.ReadOnly = display_only;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public bool RowLabels
        {
            get
            {
                // Visible reports effective visibility, so this reads false whenever the control
                // or one of its parents is hidden, even after being set to true.
                return lblRows.Visible;
            }
            set
            {
                lblRows.Visible = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public DataGridViewAutoSizeRowsMode AutoSizeRowsMode
        {
            get
            {
                return dtGrid.AutoSizeRowsMode;
            }
            set
            {
                dtGrid.AutoSizeRowsMode = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public bool AllowUserToOrderColumns
        {
            get
            {
                return dtGrid.AllowUserToOrderColumns;
            }
            set
            {
                dtGrid.AllowUserToOrderColumns = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public bool AllowUserToResizeColumns
        {
            get
            {
                return dtGrid.AllowUserToResizeColumns;
            }
            set
            {
                dtGrid.AllowUserToResizeColumns = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        public bool AllowUserToResizeRows
        {
            get
            {
                return dtGrid.AllowUserToResizeRows;
            }
            set
            {
                dtGrid.AllowUserToResizeRows = value;
                this.Invalidate(); // This allows the control to redraw
            }
        }

        #endregion Public Properties
        #region Class Member Functions

        // Loads The Data Into The Grid
        public void LoadDataSet(DataSet dataSet, string relationName, DataColumn parentC, DataColumn childC, LoadedEvent loaded)
        {
            // The binding is queued on the UI thread, so the method returns before the grid is
            // bound, and callers learn it finished only through loaded. When no handle exists yet
            // nothing is queued, and loaded is never called.
            try
            {
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            dtGrid.ClearSelection();
                            ToggleGrid(true, "loading grid...");
                            // The relation is built with constraints on, so adding it to the set
                            // also creates a unique constraint on parentC and a foreign key on
                            // childC. Rows that break them make the add throw; that is caught and
                            // logged, so the grid is not rebound and loaded is not called.
                            DataRelation dataRelation = new DataRelation(relationName, parentC, childC, true);
                            // A relation whose name the set already holds, as on a second load of
                            // the same set, is kept rather than added again.
                            if (!dataSet.Relations.Contains(relationName))
                                dataSet.Relations.Add(dataRelation);

                            // Only the first table is shown; the grid binds to Tables[0] directly,
                            // not through the relation.
                            dtGrid.DataSource = dataSet.Tables[0];

                            if (dtGrid.Rows != null)
                            {
                                ToggleGrid(false, "Rows - " + dtGrid.Rows.Count.ToString());
                            }

                            // Runs on the UI thread after the busy state is cleared, so the
                            // callback may touch the grid directly.
                            loaded("Done");
                        }
                        catch (Exception e_)
                        {
                            UI_Utils.WriteLog(" [LoadDataSet] " + e_.Message + e_.StackTrace, "BoldGrid.cs");
                            Console.Error.WriteLine("{LoadDataSet}:" + e_.Message);
                        }
                    }));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("{LoadDataSet}:" + e.Message);
                UI_Utils.WriteLog(" [LoadDataSet] " + e.Message + e.StackTrace, "BoldGrid.cs");
            }
        }
        public void LoadData(DataTable table_, LoadedEvent loaded)
        {
            // Follows the same queued flow as LoadDataSet, without the relation step.
            try
            {
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            dtGrid.ClearSelection();

                            // A null table leaves the current data source in place, yet loaded is
                            // still called with "Done".
                            if (table_ != null)
                            {
                                ToggleGrid(true, "loading grid...");

                                dtGrid.DataSource = table_;

                                if (dtGrid.Rows != null)
                                {
                                    ToggleGrid(false, "Rows - " + dtGrid.Rows.Count.ToString());
                                }
                            }


                            loaded("Done");
                        }
                        catch (Exception e_)
                        {
                            UI_Utils.WriteLog(" [LoadData] " + e_.Message + e_.StackTrace, "BoldGrid.cs");
                            Console.Error.WriteLine("{LoadData}:" + e_.Message);
                        }
                    }));
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("{LoadData}:" + e.Message);
                UI_Utils.WriteLog(" [LoadData] " + e.Message + e.StackTrace, "BoldGrid.cs");
            }
        }

        //Search Data Grid E 1038
        public DataGridViewRow FindRow(string searchValue, string columnname, bool match)
        {
            // Returns the first row, in the grid's current row order, whose cell in columnname is
            // not null and whose ToString() equals searchValue (match true) or contains it (match
            // false); both comparisons are ordinal and case-sensitive. Example: with cells
            // "A-1205" then "1205", match false with "20" returns the first, and match true with
            // "1205" returns the second. An empty grid or an unknown column name returns null
            // silently, and a miss shows an error box and returns null.
            try
            {
                if ((dtGrid.Rows.Count > 0 && dtGrid.Columns.Count > 0) && dtGrid.Columns.Contains(columnname))
                {
                    DataGridViewRow row;
                    if (match)
                    {
                        row = dtGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[columnname].Value != null && r.Cells[columnname].Value.ToString().Equals(searchValue)).FirstOrDefault();
                    }
                    else
                    {
                        row = dtGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[columnname].Value != null && r.Cells[columnname].Value.ToString().Contains(searchValue)).FirstOrDefault();
                    }

                    if (row != null)
                    {
                        return row;
                    }
                    else
                    {
                        MessageBox.Show(this, "Sorry, Row With '" + searchValue + "' Not Found.", "Search", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception s) { Console.WriteLine("{FindRow}: " + s.ToString()); UI_Utils.WriteLog(" [FindRow] " + s.Message + s.StackTrace, "BoldGrid.cs"); }
            return null;
        }

        // Search And Select Row Within Grid View E 1279
        public void SelectRow(string searchValue, string columnname, bool match)
        {
            // Finds the row exactly as FindRow does, then selects it and makes its cell in
            // columnname current, which scrolls that cell into view. Setting CurrentCell throws
            // when the column is hidden; that, like any other failure here, is logged rather than
            // thrown.
            try
            {
                if ((dtGrid.Rows.Count > 0 && dtGrid.Columns.Count > 0) && dtGrid.Columns.Contains(columnname))
                {
                    DataGridViewRow row;
                    if (match)
                    {
                        row = dtGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[columnname].Value != null && r.Cells[columnname].Value.ToString().Equals(searchValue)).FirstOrDefault();
                    }
                    else
                    {
                        row = dtGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[columnname].Value != null && r.Cells[columnname].Value.ToString().Contains(searchValue)).FirstOrDefault();
                    }
                    // E 1310
                    if (row != null)
                    {
                        row.Selected = true;
                        dtGrid.CurrentCell = row.Cells[columnname];
                    }
                    else
                    {
                        MessageBox.Show(this, "Sorry, Row With '" + searchValue + "' Not Found.", "Search", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception s) { UI_Utils.WriteLog(" [SelectRow] " + s.Message + s.StackTrace, "BoldGrid.cs"); Console.WriteLine("{SelectRow}: " + s.ToString()); }
        }

        // Find And Highlight Rows Within Grid
        public void HighlightRow(string[] values, string columnname, Color bgcolor, Color textcolor, bool match)
        {
            // Colors only the first row matching each value, through the row's own
            // DefaultCellStyle, so the colors stay until that style is reset and build up across
            // calls. Values are trimmed first; with match false an empty or all-space value
            // matches the first row with a non-null cell. A null values array throws, and the
            // exception is logged.
            try
            {
                if ((dtGrid.Rows.Count > 0 && dtGrid.Columns.Count > 0) && dtGrid.Columns.Contains(columnname))
                {
                    StringBuilder _nF = new StringBuilder();
                    foreach (string val in values)
                    {
                        string searchValue = val.Trim();
                        DataGridViewRow foundRow;
                        if (match)
                        {
                            foundRow = dtGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[columnname].Value != null && r.Cells[columnname].Value.ToString().Equals(searchValue)).FirstOrDefault();
                        }
                        else
                        {
                            foundRow = dtGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[columnname].Value != null && r.Cells[columnname].Value.ToString().Contains(searchValue)).FirstOrDefault();
                        }

                        // E 1410
                        if (foundRow != null)
                        {
                            foundRow.DefaultCellStyle.BackColor = bgcolor;
                            foundRow.DefaultCellStyle.ForeColor = textcolor;
                        }
                        else
                        {
                            // Misses are collected as a comma list: values "A", "B" and "C" with B
                            // and C missing give "B, C", shown in one message box after the loop.
                            if (!String.IsNullOrEmpty(_nF.ToString()))
                            {
                                _nF.Append(", ");
                            }
                            _nF.Append(searchValue);
                        }
                    }

                    // E 1410
                    if (!String.IsNullOrEmpty(_nF.ToString()))
                    {
                        MessageBox.Show(this, "The Following Value(s) Not Found:\n" + _nF.ToString(), "Highlight", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // Runs even when no search was made, and clears the selection so a highlighted row
                // is shown in the colors just set rather than in selection colors.
                dtGrid.ClearSelection();
            }
            catch (Exception s) { UI_Utils.WriteLog(" [HighlightRow] " + s.Message + s.StackTrace, "BoldGridView.cs"); Console.WriteLine("{HighlightRow}: " + s.ToString()); }
        }

        public void updateGridTotal(Dictionary<string, decimal> cols)
        {
            // Appends a row to the bound DataTable with "Total(s)" in its first column and column
            // sums elsewhere. Only the keys of cols are read; a key is summed only if the grid has
            // a column of that name, and each row's value goes through UI_Utils.Object2Decimal.
            // The table is then reassigned as the data source so the grid rebinds. The work is
            // queued on the UI thread, nothing happens without a handle, and any failure inside is
            // swallowed.
            try
            {
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            // A GroupingSource wraps the DataTable, so the table is read from its
                            // DataSource and the wrapper is rebound afterwards; any other source
                            // is cast straight to DataTable.
                            if (dtGrid.DataSource.GetType() == typeof(GroupingSource))
                            {
                                GroupingSource _SOURCE = (GroupingSource)dtGrid.DataSource;
                                DataTable table = (DataTable)_SOURCE.DataSource;
                                int last_row = table.Rows.Count - 1;

                                // This branch needs at least two rows (last_row above 0), so a
                                // one-row table gets no totals row.
                                if (table.Rows.Count > 0 && last_row > 0)
                                {
                                    //remove last row if it is the 'Total(s)' Row
                                    if (table.Rows[last_row][0].ToString() == "Total(s)")
                                    {
                                        // Dropping an earlier totals row before summing keeps it
                                        // out of the sums and makes repeated calls replace the row
                                        // instead of stacking new ones.
                                        table.Rows.RemoveAt(last_row);
                                    }

                                    // Example: with keys Amount and Qty and rows holding Amount
                                    // 10.5 and 4 and Qty 2 and 3, the sums are Amount 14.5 and Qty
                                    // 5.
                                    Dictionary<string, decimal> sums = new Dictionary<string, decimal>();
                                    foreach (DataRow _row in table.Rows)
                                    {
                                        foreach (string col in cols.Keys)
                                        {
                                            if (dtGrid.Columns.Contains(col))
                                            {
                                                if (sums.ContainsKey(col))
                                                {
                                                    sums[col] += UI_Utils.Object2Decimal(_row[col]);
                                                }
                                                else
                                                {
                                                    sums.Add(col, UI_Utils.Object2Decimal(_row[col]));
                                                }
                                            }
                                        }
                                    }

                                    // NewRow uses the table's schema; columns that were not summed
                                    // keep their column defaults, and column 0 gets the label the
                                    // next call looks for.
                                    DataRow _gridTotal = table.NewRow();
                                    _gridTotal[0] = "Total(s)"; //Add Label
                                    foreach (string col in sums.Keys)
                                    {
                                        if (dtGrid.Columns.Contains(col))
                                        {
                                            _gridTotal[col] = sums[col];
                                        }
                                    }
                                    table.Rows.Add(_gridTotal);
                                    _SOURCE.DataSource = table;
                                    dtGrid.DataSource = _SOURCE;
                                }
                            }
                            else
                            {
                                // Same steps as the grouped branch for a grid bound straight to a
                                // DataTable, except no minimum row count is checked before the
                                // last row is read.
                                DataTable table = (DataTable)dtGrid.DataSource;
                                int last_row = dtGrid.Rows.Count - 1;

                                //remove last row if it is the 'Total(s)' Row
                                if (table.Rows[last_row][0].ToString() == "Total(s)")
                                {
                                    table.Rows.RemoveAt(last_row);
                                }


                                Dictionary<string, decimal> sums = new Dictionary<string, decimal>();
                                foreach (DataRow _row in table.Rows)
                                {
                                    foreach (string col in cols.Keys)
                                    {
                                        if (dtGrid.Columns.Contains(col))
                                        {
                                            if (sums.ContainsKey(col))
                                            {
                                                sums[col] += UI_Utils.Object2Decimal(_row[col]);
                                            }
                                            else
                                            {
                                                sums.Add(col, UI_Utils.Object2Decimal(_row[col]));
                                            }
                                        }
                                    }
                                }

                                DataRow gridTotal = table.NewRow();
                                gridTotal[0] = "Total(s)"; //Add Label
                                foreach (string col in sums.Keys)
                                {
                                    if (dtGrid.Columns.Contains(col))
                                    {
                                        gridTotal[col] = sums[col];
                                    }
                                }
                                table.Rows.Add(gridTotal);
                                // Reassigning the same table rebinds the grid so the new row
                                // appears; DataBindingComplete then refreshes the row label, whose
                                // count includes the totals row.
                                dtGrid.DataSource = table;
                            }
                        }
                        catch { }
                    }));
                }
            }
            catch (Exception e) { UI_Utils.WriteLog(" [updateGridTotal] " + e.Message + e.StackTrace, "BoldGridView.cs"); Console.Error.WriteLine("{updateGridTotal}:" + e.Message); }
        }

        // Data Bind Control Is Displayed Complete
        private void DataGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Queued on the UI thread; the label counts every grid row, including a totals row
            // added by updateGridTotal.
            try
            {
                if (this.IsHandleCreated)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        // Get Number Of Rows
                        if (dtGrid != null && dtGrid.Rows != null && e != null)
                        {
                            lblRows.Text = "Rows : " + dtGrid.Rows.Count.ToString();
                        }
                    }));
                }
            }
            catch (Exception s) { Console.Error.WriteLine("{DataBindingComplete}:" + s.Message); UI_Utils.WriteLog(" [DataBindingComplete] " + s.Message + s.StackTrace, "BoldGridView.cs"); }
        }

        // Event Handler For The Selection Changed
        protected virtual void OnDataGridSelectionChanged(object sender, EventArgs e)
        {
            // Subclasses can override this to change or suppress the relay. Nothing is raised
            // before the handle exists or while there are no subscribers, and exceptions from
            // subscribers are caught and printed. The sender argument is not passed on;
            // subscribers get this control.
            try
            {
                if (this.IsHandleCreated && DataGridSelectionChanged != null)
                {
                    if (e == null)
                        return;

                    // Event Will Be Null if There Are No Subscribers
                    DataGridSelectionChanged?.Invoke(this, e);
                }
            }
            catch (Exception ee)
            {
                Console.WriteLine("{OnDataGridSelectionChanged}: " + ee.ToString());
            }
        }

        // The Selection Has Changed
        private void BoldGrid_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // Forwards the inner grid's selection change to the overridable relay, skipping
                // calls that have a null sender or arguments.
                if (sender != null && e != null)
                    OnDataGridSelectionChanged(sender, e);
            }
            catch (Exception ee) { Console.WriteLine("{BoldGrid_SelectionChanged}: " + ee.ToString()); }
        }

        // Handle Preview Key Down Event
        private void HandleDataGridPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Applies the same null checks and relay as BoldGrid_PreviewKeyDown.
            try
            {
                if (sender != null && e != null)
                    OnDataGridPreviewKeyDown(sender, e);
            }
            catch (Exception ee) { Console.WriteLine("{HandleDataGridPreviewKeyDown}: " + ee.ToString()); }
        }

        // Raise Preview Key Down Event
        protected virtual void OnDataGridPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                // PreviewKeyDown arrives before the grid handles the key, so a subscriber can set
                // e.IsInputKey to have the key treated as input for the grid. Nothing is raised
                // before the handle exists or without subscribers.
                if (this.IsHandleCreated && DataGridPreviewKeyDown != null)
                {
                    if (e == null)
                        return;

                    //Event will be null if there are no subscribers
                    DataGridPreviewKeyDown?.Invoke(this, e);
                }
            }
            catch (Exception ee)
            {
                Console.WriteLine("{OnDataGridPreviewKeyDown}: " + ee.ToString());
            }
        }

        // Handle Preview Key Down Event Raised
        private void BoldGrid_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (sender != null && e != null)
                    OnDataGridPreviewKeyDown(sender, e);
            }
            catch (Exception ee) { Console.WriteLine("{BoldGrid_PreviewKeyDown}: " + ee.ToString()); }
        }

        // Handle Row Painting Event
        protected virtual void OnRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Unlike the other relays this has no handle or null checks of its own; it relies on
            // BoldGrid_RowPrePaint, whose try block also catches exceptions thrown by subscribers.
            RowPrePaint?.Invoke(this, e);
        }

        // Handle Event Row Paint Event Raised
        private void BoldGrid_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                // Header rows, index below 0, are not relayed, so subscribers reached through this
                // handler get a valid row index.
                if (sender != null && (e != null && e.RowIndex >= 0))
                    OnRowPrePaint(sender, e);
            }
            catch (Exception ee) { Console.WriteLine("{BoldGrid_RowPrePaint}: " + ee.ToString()); }
        }

        // Handle Cell Double Click Event
        private void BoldGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.IsHandleCreated && DataGridViewCellDoubleClick != null)
                {
                    // Exceptions from subscribers are caught and printed, so a failing handler
                    // does not stop the grid.
                    if (e != null && e.RowIndex >= 0)
                    {
                        DataGridViewCellDoubleClick?.Invoke(this, e);
                    }
                }
            }
            catch (Exception ee)
            {
                Console.WriteLine("{BoldGrid_CellDoubleClick}: " + ee.ToString());
            }
        }

        // Show/Hide Grid W/ Status
        public void GridToggle(bool display, string msg)
        {
            // A lighter variant of ToggleGrid. With display true it disables the grid, shows the
            // busy picture with whatever image it holds, and sets the status text, while the grid
            // stays visible and the status bar stays enabled. With display false it re-enables the
            // grid and clears the text. Without a handle the call does nothing.
            if (this.IsHandleCreated)
            {
                try
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        dtGrid.Enabled = !display;
                        picStatus.Visible = display;
                        lblStatus.Text = (display ? msg : "");
                    }));

                }
                catch (Exception e_)
                {
                    Console.Error.WriteLine("{GridToggle}:" + e_.Message);
                }
            }
        }

        // Sets The Grid To Fill Its Container
        public void ResizeGrid()
        {
            // Chooses between two layouts. If the grid is at least as wide as its columns need,
            // the grid switches to Fill, and the filler column, or the last visible column when no
            // filler is named, is set to Fill. Because DataGridWidth has just given every other
            // visible column its own AllCells mode, which overrides the grid-wide mode, only that
            // column stretches. Otherwise everything is set to AllCells, so columns keep their
            // content widths and the grid scrolls sideways. Example: content needing 450 fills a
            // 600-wide grid but not a 400-wide one.
            try
            {
                // Reading DataGridWidth also sets every visible column to AllCells auto-size, so
                // neededWidth is the width the content needs.
                int neededWidth = DataGridWidth; // Determine Width Needed To Display Allm Columns
                // last_vis stays 0 when a filler column is named, which only lets the check below
                // pass; -1 from LastVisableIndex means no column is visible and skips all sizing.
                int last_vis = 0;
                if (string.IsNullOrEmpty(filler_Column))
                {
                    last_vis = LastVisableIndex;
                }


                if (last_vis >= 0)
                {
                    // Set Grid To Fill The Container
                    if (dtGrid.Width >= neededWidth)
                    {
                        dtGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                        if (!string.IsNullOrEmpty(filler_Column))
                        {

                            // A filler name that is not a grid column is ignored, leaving Fill on
                            // the grid with no column set to stretch by itself.
                            if (dtGrid.Columns.Contains(filler_Column) && dtGrid.Columns[filler_Column] != null)
                                dtGrid.Columns[filler_Column].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }
                        else
                        {
                            if (dtGrid.Columns.Count >= last_vis && last_vis >= 0 && dtGrid.Columns[last_vis] != null)
                                dtGrid.Columns[last_vis].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        }

                    }
                    // Set Grid To Display All Columns
                    else
                    {
                        dtGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                        if (!string.IsNullOrEmpty(filler_Column))
                        {

                            if (dtGrid.Columns.Contains(filler_Column) && dtGrid.Columns[filler_Column] != null)
                                dtGrid.Columns[filler_Column].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        }
                        else
                        {
                            if (dtGrid.Columns.Count >= last_vis && last_vis >= 0 && dtGrid.Columns[last_vis] != null)
                                dtGrid.Columns[last_vis].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        }
                    }
                }
            }
            catch (Exception e_) { Console.WriteLine("{ResizeGrid}: " + e_.ToString()); UI_Utils.WriteLog(" [ResizeGrid] " + e_.Message + e_.StackTrace, "BoldGridView.cs"); }
        }

        private void BoldGridView_Resize(object sender, EventArgs e)
        {
            // Every size change of the control reruns the column layout against the new width.
            ResizeGrid();
        }

        private void BoldGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Runs on each RowsAdded event, so a bind that adds rows sizes the columns again
            // against the new contents.
            ResizeGrid();
        }

        private void BoldGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {

            try
            {
                // CellFormatting fires for each cell the grid formats, so subscriber code runs
                // very often; exceptions are caught per cell and printed.
                if (this.IsHandleCreated)
                {
                    DataGridViewCellFormatting?.Invoke(this, e);
                }
            }
            catch (Exception ee) { Console.WriteLine("{BoldGrid_CellFormatting}: " + ee.ToString()); }
        }

        private void BoldGrid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {

            try
            {
                // The shared tooltip is cleared first so a tip from the previous cell does not
                // linger over a cell that sets none, including header cells, which are skipped
                // below. It is the only tooltip shown, since InitializeComponent turns off the
                // grid's own cell tooltips.
                toolTip1.SetToolTip(dtGrid, "");
                if (e.RowIndex >= 0)
                {
                    if (dtGrid.Rows.Count >= e.RowIndex && dtGrid.Columns.Count >= e.ColumnIndex)
                    {

                        // tooltipValue picks the text source: the ToString() of the cell value,
                        // the cell's ToolTipText, or the ToString() of its Tag; a null source
                        // leaves the tip empty.
                        switch (tooltipValue)
                        {
                            case TooltipValue.Value:
                                DataGridViewCell _cell_V = dtGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                                if (_cell_V != null && _cell_V.Value != null)
                                    toolTip1.SetToolTip(dtGrid, _cell_V.Value.ToString());
                                break;
                            case TooltipValue.Tooltip:

                                DataGridViewCell _cell_T = dtGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                                if (_cell_T != null && _cell_T.ToolTipText != null)
                                    toolTip1.SetToolTip(dtGrid, _cell_T.ToolTipText);
                                break;
                            case TooltipValue.Tag:
                                DataGridViewCell _cell_Tag = dtGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                                if (_cell_Tag != null && _cell_Tag.Tag != null)
                                    toolTip1.SetToolTip(dtGrid, _cell_Tag.Tag.ToString());
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        toolTip1.SetToolTip(dtGrid, "");
                    }
                }
            }
            catch (Exception ee) { Console.WriteLine("{BoldGrid_CellMouseEnter}: " + ee.ToString()); toolTip1.SetToolTip(dtGrid, ""); }
        }

        private void BoldGridView_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void BoldGrid_ColumnSortModeChanged(object sender, DataGridViewColumnEventArgs e)
        {

        }

        private void BoldGrid_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // Header cells (row -1) get no menu, and nothing is shown while no menu is set. The
            // row under the pointer is selected before the menu opens, so menu actions that read
            // the selected rows see the row that was right-clicked.
            if (Grid_ContextMenu != null && e.RowIndex != -1)
            {
                dtGrid.Rows[e.RowIndex].Selected = true;
                e.ContextMenuStrip = Grid_ContextMenu;
            }
        }

        private void BoldGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Exceptions from subscribers are caught and printed, so painting goes on for the
                // other cells.
                if (this.IsHandleCreated && e != null)
                {
                    DataGridViewCellPainting?.Invoke(this, e);
                }
            }
            catch (Exception ee) { Console.WriteLine("{BoldGrid_CellFormatting}: " + ee.ToString()); }
        }

        #endregion Class Member Functions

        #region Component Designer generated code

        private IContainer components;
        private TableLayoutPanel tblStatusBar;
        private Label lblRows;
        /// <summary>
        /// The Grid setter can replace this field, so members read it at call time instead of
        /// keeping their own reference to the grid.
        /// </summary>
        private DataGridView dtGrid;
        private PictureBox picStatus;
        private Label lblStatus;
        private ToolTip toolTip1;

        /// <summary>
        /// toolTip1 is created with components as its container, so it is disposed here; the child
        /// controls are disposed by the base UserControl.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a Bottom-docked status bar with four columns (busy picture, status text, a 100%
        /// spacer, right-aligned row count) and a Fill-docked grid that is read-only, uses full-row
        /// select, has no row headers and has its own cell tooltips off. It then wires the ten grid
        /// handlers, and the control's Resize to ResizeGrid. The grid is added to Controls before
        /// the status bar; docking lays out later-added controls first, so the bar takes the bottom
        /// strip and the grid fills what is left.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            this.tblStatusBar = new TableLayoutPanel();
            this.lblRows = new Label();
            this.picStatus = new PictureBox();
            this.lblStatus = new Label();
            this.dtGrid = new DataGridView();
            this.toolTip1 = new ToolTip(this.components);
            this.tblStatusBar.SuspendLayout();
            ((ISupportInitialize)(this.picStatus)).BeginInit();
            ((ISupportInitialize)(this.dtGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tblStatusBar
            // 
            this.tblStatusBar.ColumnCount = 4;
            this.tblStatusBar.ColumnStyles.Add(new ColumnStyle());
            this.tblStatusBar.ColumnStyles.Add(new ColumnStyle());
            this.tblStatusBar.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblStatusBar.ColumnStyles.Add(new ColumnStyle());
            this.tblStatusBar.Controls.Add(this.lblRows, 3, 0);
            this.tblStatusBar.Controls.Add(this.picStatus, 0, 0);
            this.tblStatusBar.Controls.Add(this.lblStatus, 1, 0);
            this.tblStatusBar.Dock = DockStyle.Bottom;
            this.tblStatusBar.Location = new Point(0, 260);
            this.tblStatusBar.Name = "tblStatusBar";
            this.tblStatusBar.RowCount = 1;
            this.tblStatusBar.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblStatusBar.Size = new Size(521, 37);
            this.tblStatusBar.TabIndex = 0;
            // 
            // lblRows
            // 
            this.lblRows.AutoSize = true;
            this.lblRows.Dock = DockStyle.Fill;
            this.lblRows.Location = new Point(472, 0);
            this.lblRows.Name = "lblRows";
            this.lblRows.Size = new Size(46, 37);
            this.lblRows.TabIndex = 0;
            this.lblRows.Text = "Rows: 0";
            this.lblRows.TextAlign = ContentAlignment.MiddleRight;
            // 
            // picStatus
            // 
            this.picStatus.Dock = DockStyle.Fill;
            this.picStatus.Location = new Point(3, 3);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new Size(30, 31);
            this.picStatus.TabIndex = 1;
            this.picStatus.TabStop = false;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Dock = DockStyle.Fill;
            this.lblStatus.Location = new Point(39, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(1, 37);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // dtGrid
            // 
            this.dtGrid.AllowUserToAddRows = false;
            this.dtGrid.AllowUserToDeleteRows = false;
            alternatingRowStyle.SelectionBackColor = SystemColors.GradientActiveCaption;
            alternatingRowStyle.SelectionForeColor = SystemColors.ActiveCaptionText;
            alternatingRowStyle.WrapMode = DataGridViewTriState.True;
            this.dtGrid.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.dtGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dtGrid.BackgroundColor = Color.White;
            this.dtGrid.BorderStyle = BorderStyle.None;
            this.dtGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            columnHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeaderStyle.BackColor = Color.FromArgb(80, 80, 80);
            columnHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeaderStyle.ForeColor = Color.White;
            columnHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dtGrid.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dtGrid.ColumnHeadersHeight = 48;
            this.dtGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dtGrid.Dock = DockStyle.Fill;
            this.dtGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.dtGrid.GridColor = Color.FromArgb(80, 80, 80);
            this.dtGrid.Location = new Point(0, 0);
            this.dtGrid.MultiSelect = false;
            this.dtGrid.Name = "dtGrid";
            this.dtGrid.ReadOnly = true;
            this.dtGrid.RowHeadersVisible = false;
            this.dtGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dtGrid.ShowCellErrors = false;
            this.dtGrid.ShowCellToolTips = false;
            this.dtGrid.ShowEditingIcon = false;
            this.dtGrid.ShowRowErrors = false;
            this.dtGrid.Size = new Size(521, 260);
            this.dtGrid.StandardTab = true;
            this.dtGrid.TabIndex = 1;
            this.dtGrid.CellContextMenuStripNeeded += new DataGridViewCellContextMenuStripNeededEventHandler(this.BoldGrid_CellContextMenuStripNeeded);
            this.dtGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.BoldGrid_CellDoubleClick);
            this.dtGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(this.BoldGrid_CellFormatting);
            this.dtGrid.CellMouseEnter += new DataGridViewCellEventHandler(this.BoldGrid_CellMouseEnter);
            this.dtGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.BoldGrid_CellPainting);
            this.dtGrid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.DataGrid_DataBindingComplete);
            this.dtGrid.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.BoldGrid_RowPrePaint);
            this.dtGrid.RowsAdded += new DataGridViewRowsAddedEventHandler(this.BoldGrid_RowsAdded);
            this.dtGrid.SelectionChanged += new EventHandler(this.BoldGrid_SelectionChanged);
            this.dtGrid.PreviewKeyDown += new PreviewKeyDownEventHandler(this.BoldGrid_PreviewKeyDown);
            // 
            // BoldGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.dtGrid);
            this.Controls.Add(this.tblStatusBar);
            this.Name = "BoldGrid";
            this.Resize += new EventHandler(this.BoldGridView_Resize);
            this.Size = new Size(521, 297);
            this.tblStatusBar.ResumeLayout(false);
            this.tblStatusBar.PerformLayout();
            ((ISupportInitialize)(this.picStatus)).EndInit();
            ((ISupportInitialize)(this.dtGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
