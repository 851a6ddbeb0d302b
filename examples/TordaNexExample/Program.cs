using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TordaNex.Components.Grid;

namespace TordaNexExample
{
    /// <summary>
    /// Does the host program's part for TordaNex: a window with a BoldGrid loaded from a small
    /// DataTable, then a totals row.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            DataTable sales = new DataTable("Sales");
            sales.Columns.Add("ITEM", typeof(string));
            sales.Columns.Add("QTY", typeof(decimal));
            sales.Columns.Add("AMOUNT", typeof(decimal));
            sales.Rows.Add("Apples", 3m, 10.50m);
            sales.Rows.Add("Pears", 1m, 4.50m);
            sales.Rows.Add("Plums", 4m, 2.00m);

            Form form = new Form { Text = "TordaNex BoldGrid", Width = 640, Height = 360 };
            BoldGrid grid = new BoldGrid { Dock = DockStyle.Fill };
            form.Controls.Add(grid);
            form.Shown += (s, e) => grid.LoadData(sales, msg =>
                grid.updateGridTotal(new Dictionary<string, decimal> { { "QTY", 0m }, { "AMOUNT", 0m } }));
            Application.Run(form);
        }
    }
}
