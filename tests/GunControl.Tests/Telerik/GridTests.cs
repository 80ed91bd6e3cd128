using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Xunit;

namespace GunControl.Tests.TelerikParts
{
    public class GridTests
    {
        public class Tool
        {
            public string Name { get; set; }
            public int FiringDurationSec { get; set; }
            public float ShotDepth { get; set; }
        }

        // The create dialog's columns: bound text and decimal columns, unbound combo columns filled from them.
        static RadGridView Grid(BindingSource source)
        {
            var grid = new RadGridView { Dock = DockStyle.Fill };
            grid.MasterTemplate.Columns.AddRange(
                new GridViewTextBoxColumn { Name = "Name", FieldName = "Name" },
                new GridViewComboBoxColumn { Name = "Type" },
                new GridViewDecimalColumn { Name = "FiringDurationSec", FieldName = "FiringDurationSec", DataType = typeof(int), IsVisible = false },
                new GridViewComboBoxColumn { Name = "Firing" },
                new GridViewDecimalColumn { Name = "ShotDepth", FieldName = "ShotDepth", DataType = typeof(float), DecimalPlaces = 1 });
            grid.MasterTemplate.DataSource = source;
            return grid;
        }

        [Fact]
        public void CellValuesTakeTheColumnTypeAndAResetRefillsUnboundValues()
        {
            var source = new BindingSource { DataSource = new List<Tool> { new Tool { Name = "Gun", FiringDurationSec = 12 }, new Tool { Name = "Plug", FiringDurationSec = 30 } } };
            var grid = Grid(source);
            grid.RowsChanged += (s, e) =>
            {
                foreach (var row in grid.Rows)
                    if (string.IsNullOrEmpty((string)row.Cells["Firing"].Value)) row.Cells["Firing"].Value = row.Cells["FiringDurationSec"].Value;
            };
            source.ResetBindings(false);
            Assert.Equal("30", grid.Rows[1].Cells["Firing"].Value);
            grid.Rows[0].Cells["Firing"].Value = 30;
            grid.Rows[0].Cells["ShotDepth"].Value = 1234.5m;
            source.ResetBindings(false);
            Assert.Equal("12", grid.Rows[0].Cells["Firing"].Value);
            Assert.Equal(1234.5f, ((List<Tool>)source.DataSource)[0].ShotDepth);
            Assert.Equal(1234.5f, grid.Rows[0].Cells["shotdepth"].Value);
        }

        [Fact]
        public void TheComboEditorCommitsTheChosenItemAsTheUsersEdit()
        {
            var source = new BindingSource { DataSource = new List<Tool> { new Tool { Name = "Gun", FiringDurationSec = 12 } } };
            using (var form = new Form())
            {
                var grid = Grid(source);
                form.Controls.Add(grid);
                form.Show();
                grid.Rows[0].Cells["Firing"].Value = 12;
                var changes = new List<object>();
                string ended = null;
                grid.CellEditorInitialized += (s, e) =>
                {
                    var element = ((RadDropDownListEditor)grid.ActiveEditor).EditorElement;
                    element.DataSource = new List<int> { 12, 30, 120 };
                    element.SelectedIndex = 2;
                };
                grid.CellValueChanged += (s, e) => changes.Add(s is GridDataCellElement cell ? cell.Value : "programmatic");
                grid.CellEndEdit += (s, e) => ended = e.Column.Name + "=" + (string)grid.CurrentRow.Cells["Firing"].Value;
                grid.CurrentRow = grid.Rows[0];
                grid.CurrentColumn = grid.Columns["Firing"];
                Assert.True(grid.BeginEdit());
                grid.EndEdit();
                Assert.Equal(new object[] { "120" }, changes);
                Assert.Equal("Firing=120", ended);
                Assert.Null(grid.ActiveEditor);
            }
        }
    }
}
