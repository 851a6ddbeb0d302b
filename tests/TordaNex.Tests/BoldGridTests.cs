/*
 * Exercises a grid control that wraps a DataGridView, showing each instance on a real form so that
 * its handle exists and its loading can finish. Each test loads the three-row sales table, then
 * pumps the message loop until the load callback has fired. Only then does it check rows, labels,
 * search, highlighting, totals, column sizing, forwarded events and the display-only switch.
 * Loading reports back through a callback and some labels change later, so checks that follow a
 * load either wait on the callback or poll with a timeout.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using TordaNex.Components.Grid;
using Xunit;

namespace TordaNex.Tests
{
    public class BoldGridTests
    {
        /// <summary>
        /// Three rows whose AMOUNT values add up to 17.00 (10.50 + 4.50 + 2.00). The totals tests
        /// rely on that sum, and the search tests rely on the row order Apples, Pears, Plums.
        /// </summary>
        private static DataTable Sales()
        {
            DataTable table = new DataTable("Sales");
            table.Columns.Add("ITEM", typeof(string));
            table.Columns.Add("AMOUNT", typeof(decimal));
            table.Rows.Add("Apples", 10.50m);
            table.Rows.Add("Pears", 4.50m);
            table.Rows.Add("Plums", 2.00m);
            return table;
        }

        /// <summary>
        /// The form must be shown and its handle created before loading, since the load completes
        /// through the message loop. Returns once the handle exists or the pump times out.
        /// </summary>
        private static BoldGrid ShowGrid(Form form)
        {
            BoldGrid grid = new BoldGrid { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            form.Show();
            UiHelper.PumpUntil(() => grid.IsHandleCreated);
            return grid;
        }

        /// <summary>
        /// Searches nested controls too, so labels inside the grid's panels are found. Throws if no
        /// control has that name.
        /// </summary>
        private static Label Child(Control parent, string name)
        {
            return (Label)parent.Controls.Find(name, true).First();
        }

        [Fact]
        public void LoadData_binds_the_table_and_shows_the_row_count()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                string loaded = null;
                grid.LoadData(Sales(), msg => loaded = msg);
                // The callback fires only after the load completes, so the test pumps until it
                // holds a message instead of asserting right after the call.
                Assert.True(UiHelper.PumpUntil(() => loaded != null));
                Assert.Equal("Done", loaded);
                Assert.Equal(3, grid.Grid.Rows.Count);
                // The status label is already set when the callback fires, while the row-count
                // label changes later and has to be polled.
                Assert.Equal("Rows - 3", Child(grid, "lblStatus").Text);
                Assert.True(UiHelper.PumpUntil(() => Child(grid, "lblRows").Text == "Rows : 3"));
            }
        }

        [Fact]
        public void LoadDataSet_adds_the_relation_and_binds_the_first_table()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                DataSet set = new DataSet();
                DataTable parent = Sales();
                DataTable child = new DataTable("Lines");
                child.Columns.Add("ITEM", typeof(string));
                child.Rows.Add("Apples");
                set.Tables.Add(parent);
                set.Tables.Add(child);
                string loaded = null;
                grid.LoadDataSet(set, "ItemLines", parent.Columns["ITEM"], child.Columns["ITEM"], msg => loaded = msg);
                Assert.True(UiHelper.PumpUntil(() => loaded != null));
                // The relation is added to the set, and the set's first table, the parent, becomes
                // the grid's data source.
                Assert.Equal(1, set.Relations.Count);
                Assert.Same(parent, grid.Grid.DataSource);

                // Loading the same set again keeps its relation and still reports back.
                loaded = null;
                grid.LoadDataSet(set, "ItemLines", parent.Columns["ITEM"], child.Columns["ITEM"], msg => loaded = msg);
                Assert.True(UiHelper.PumpUntil(() => loaded != null));
                Assert.Equal(1, set.Relations.Count);
            }
        }

        [Fact]
        public void A_grid_set_through_Grid_is_the_one_shown_and_loaded()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                DataGridView old = grid.Grid;
                // The add-row placeholder is switched off so the replacement holds exactly the
                // three data rows after loading.
                DataGridView replacement = new DataGridView { AllowUserToAddRows = false };
                // Assigning Grid reparents the new view into the control and removes the old one,
                // and later loads go to the new view.
                grid.Grid = replacement;
                Assert.Same(grid, replacement.Parent);
                Assert.DoesNotContain(old, grid.Controls.Cast<Control>());
                grid.LoadData(Sales(), msg => { });
                Assert.True(UiHelper.PumpUntil(() => Child(grid, "lblRows").Text == "Rows : 3"));
                Assert.Equal(3, replacement.Rows.Count);
            }
        }

        [Fact]
        public void FindRow_and_SelectRow_find_a_row_or_say_it_is_not_found()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                bool loaded = false;
                grid.LoadData(Sales(), msg => loaded = true);
                UiHelper.PumpUntil(() => loaded);

                // With the last argument true, the whole value must match, so Pears is found at
                // index 1. With false, "lum" matches inside Plums at index 2; with true, it finds
                // nothing.
                Assert.Equal(1, grid.FindRow("Pears", "ITEM", true).Index);
                Assert.Equal(2, grid.FindRow("lum", "ITEM", false).Index);
                DataGridViewRow missing = null;
                // A failed search returns null and opens one message box titled Search, which the
                // helper closes so the test does not block.
                int boxes = UiHelper.CloseMessageBoxes("Search", () => missing = grid.FindRow("lum", "ITEM", true));
                Assert.Null(missing);
                Assert.Equal(1, boxes);

                grid.SelectRow("Plums", "ITEM", true);
                Assert.Equal(2, grid.Grid.CurrentCell.RowIndex);
                // Selecting a missing value shows one box and leaves the current cell on the Plums
                // row selected before.
                Assert.Equal(1, UiHelper.CloseMessageBoxes("Search", () => grid.SelectRow("Kiwi", "ITEM", true)));
                Assert.Equal(2, grid.Grid.CurrentCell.RowIndex);
            }
        }

        [Fact]
        public void HighlightRow_colours_found_rows_and_lists_the_missing_ones()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                bool loaded = false;
                grid.LoadData(Sales(), msg => loaded = true);
                UiHelper.PumpUntil(() => loaded);
                // Kiwi, padded with spaces, is not in the table and is reported in one Highlight
                // box, while Apples in row 0 gets the red back colour.
                int boxes = UiHelper.CloseMessageBoxes("Highlight", () =>
                    grid.HighlightRow(new[] { "Apples", " Kiwi " }, "ITEM", System.Drawing.Color.Red, System.Drawing.Color.White, true));
                Assert.Equal(1, boxes);
                Assert.Equal(System.Drawing.Color.Red, grid.Grid.Rows[0].DefaultCellStyle.BackColor);
            }
        }

        [Fact]
        public void updateGridTotal_adds_one_totals_row_to_a_DataTable()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                DataTable table = Sales();
                bool loaded = false;
                grid.LoadData(table, msg => loaded = true);
                UiHelper.PumpUntil(() => loaded);
                // The unknown column name is passed on purpose: the call still succeeds and only
                // AMOUNT is summed.
                Dictionary<string, decimal> cols = new Dictionary<string, decimal> { { "AMOUNT", 0m }, { "NOT_A_COLUMN", 0m } };

                grid.updateGridTotal(cols);
                // The totals row is appended to the bound table itself, so the table grows from
                // three rows to four. Its ITEM cell holds the label and its AMOUNT cell the sum
                // 17.00.
                Assert.True(UiHelper.PumpUntil(() => table.Rows.Count == 4));
                Assert.Equal("Total(s)", table.Rows[3]["ITEM"]);
                Assert.Equal(17.00m, table.Rows[3]["AMOUNT"]);

                // A second call replaces the totals row instead of adding to it.
                grid.updateGridTotal(cols);
                // Waits a fixed 300 ms, since there is no condition to poll for an update that
                // must not happen.
                UiHelper.PumpUntil(() => false, 300);
                Assert.Equal(4, table.Rows.Count);
                // Still 17.00 rather than 34.00, so the earlier totals row is not counted into the
                // new sum.
                Assert.Equal(17.00m, table.Rows[3]["AMOUNT"]);
            }
        }

        [Fact]
        public void updateGridTotal_sums_the_table_behind_a_GroupingSource()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                DataTable table = Sales();
                // Bound directly, without LoadData. The totals go into the table behind the
                // grouping source, and the source stays the grid's data source.
                grid.Grid.DataSource = new GroupingSource { DataSource = table };
                grid.updateGridTotal(new Dictionary<string, decimal> { { "AMOUNT", 0m } });
                Assert.True(UiHelper.PumpUntil(() => table.Rows.Count == 4));
                Assert.Equal(17.00m, table.Rows[3]["AMOUNT"]);
                Assert.IsType<GroupingSource>(grid.Grid.DataSource);
            }
        }

        [Fact]
        public void ResizeGrid_stretches_the_filler_column_or_else_the_last_visible_one()
        {
            using (Form form = new Form { Width = 800 })
            {
                BoldGrid grid = ShowGrid(form);
                bool loaded = false;
                grid.LoadData(Sales(), msg => loaded = true);
                UiHelper.PumpUntil(() => loaded);

                // With no filler column set, the last visible column, AMOUNT, is set to fill.
                grid.ResizeGrid();
                Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, grid.Grid.Columns["AMOUNT"].AutoSizeMode);

                grid.Filler_Column = "ITEM";
                // Naming a filler column switches the whole grid to fill mode and makes that
                // column fill.
                grid.ResizeGrid();
                Assert.Equal(DataGridViewAutoSizeColumnsMode.Fill, grid.Grid.AutoSizeColumnsMode);
                Assert.Equal(DataGridViewAutoSizeColumnMode.Fill, grid.Grid.Columns["ITEM"].AutoSizeMode);
            }
        }

        [Fact]
        public void Forwarded_events_have_the_grid_control_as_sender()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                bool loaded = false;
                grid.LoadData(Sales(), msg => loaded = true);
                UiHelper.PumpUntil(() => loaded);
                object selectionSender = null;
                object doubleClickSender = null;
                // Both handlers should receive the wrapping control as sender, not the inner
                // DataGridView.
                grid.DataGridSelectionChanged += (s, e) => selectionSender = s;
                grid.DataGridViewCellDoubleClick += (s, e) => doubleClickSender = s;

                // Moving the current cell raises the selection change.
                grid.Grid.CurrentCell = grid.Grid.Rows[1].Cells[0];
                Assert.Same(grid, selectionSender);

                // OnCellDoubleClick is protected, so reflection raises a double click on row 1
                // without any mouse input.
                typeof(DataGridView).GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(grid.Grid, new object[] { new DataGridViewCellEventArgs(0, 1) });
                Assert.Same(grid, doubleClickSender);
            }
        }

        [Fact]
        public void DisplayOnly_disables_the_grid_and_makes_it_read_only()
        {
            using (Form form = new Form())
            {
                BoldGrid grid = ShowGrid(form);
                // True disables the inner grid and takes it out of the tab order; false restores
                // both.
                grid.DisplayOnly = true;
                Assert.False(grid.Grid.Enabled);
                Assert.False(grid.Grid.TabStop);
                grid.DisplayOnly = false;
                Assert.True(grid.Grid.Enabled);
                Assert.True(grid.Grid.TabStop);
            }
        }
    }
}
