/*
 * Exercises the search list grid of SearchForm: adding rows of each type, deleting selected rows,
 * and painting the progress bars and the tiled background. The tests drive the form through its
 * private controls and compare the bound BindingList<SearchInfo> with the grid rows. The painting
 * tests render the grid with DrawToBitmap and sample single pixels.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace niconicoSeigaGetter.Tests
{
    [Collection("App")]
    public class SearchListTests
    {
        [Fact]
        public void AddButtonsMakeRowsOfTheChosenType()
        {
            using (SearchForm form = Ui.ShowSearchForm())
            {
                // Switching the radio button also relabels the shared add button, which the next
                // assert checks.
                Ui.Get<RadioButton>(form, "radioButtonTag").Checked = true;
                Assert.Equal("検索タグ追加", Ui.Get<Button>(form, "buttonAddSearchWord").Text);
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "空");
                Ui.Get<RadioButton>(form, "radioButtonKeyword").Checked = true;
                Assert.Equal("検索キーワード追加", Ui.Get<Button>(form, "buttonAddSearchWord").Text);
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "夏");
                // An empty entry is expected to add no row, which is why the list ends with three
                // rows after five adds.
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "");
                Ui.Add(form, "textBoxIllustratorID", "buttonAddIllustratorID", "111111");
                Ui.Add(form, "textBoxIllustratorID", "buttonAddIllustratorID", "");

                BindingList<SearchInfo> list = Ui.List(form);
                Assert.Equal(3, list.Count);
                Assert.Equal(3, Ui.Get<CustomDataGridView>(form, "dataGridView1").Rows.Count);
                Assert.Equal(new[] { "空", "夏", "111111" }, new[] { list[0].SearchWord, list[1].SearchWord, list[2].SearchWord });
                // The codes follow the row order: a tag is 1, a keyword 0 and an illustrator 2,
                // with the matching Type text below.
                Assert.Equal(new[] { 1, 0, 2 }, new[] { list[0].SearchType, list[1].SearchType, list[2].SearchType });
                Assert.Equal(new[] { "タグ", "キーワード", "絵師" }, new[] { list[0].Type, list[1].Type, list[2].Type });
                // Each add is expected to clear its text box.
                Assert.Equal("", Ui.Get<TextBox>(form, "textBoxSearchWord").Text);
                Assert.Equal("", Ui.Get<TextBox>(form, "textBoxIllustratorID").Text);
            }
        }

        [Fact]
        public void DeleteRemovesSelectedRowsButKeepsOneBeingSaved()
        {
            using (SearchForm form = Ui.ShowSearchForm())
            {
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "a");
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "b");
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "c");
                // Setting State to 1 marks the middle row as being saved before every row is
                // selected.
                Ui.List(form)[1].State = 1;

                Ui.Get<CustomDataGridView>(form, "dataGridView1").SelectAll();
                Ui.Click(form, "buttonDeleteList");

                // Deleting all selected rows is expected to remove "a" and "c" and keep "b", the
                // row in state 1.
                Assert.Equal("b", Assert.Single(Ui.List(form)).SearchWord);
                Assert.Equal(1, Ui.Get<CustomDataGridView>(form, "dataGridView1").Rows.Count);
            }
        }

        [Fact]
        public void ProgressColumnDrawsBarsAndKeepsTheRangeOfItsCells()
        {
            using (SearchForm form = Ui.ShowSearchForm())
            {
                CustomDataGridView grid = Ui.Get<CustomDataGridView>(form, "dataGridView1");
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "a");
                Ui.Add(form, "textBoxSearchWord", "buttonAddSearchWord", "b");
                DataGridViewProgressBarColumn column = (DataGridViewProgressBarColumn)grid.Columns["Progress"];
                // Setting the column's Maximum is expected to reach every existing cell, here 200
                // on both rows. Setting it back to 100 makes Progress 50 half full.
                column.Maximum = 200;
                foreach (DataGridViewRow row in grid.Rows)
                {
                    Assert.Equal(200, ((DataGridViewProgressBarCell)row.Cells["Progress"]).Maximum);
                }
                column.Maximum = 100;

                Ui.List(form)[0].Progress = 50;
                Application.DoEvents();
                // Passing false returns the full cell rectangle in grid coordinates, even if the
                // cell is partly hidden.
                Rectangle cell = grid.GetCellDisplayRectangle(column.Index, 0, false);
                using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
                    int y = cell.Top + cell.Height / 2;
                    // At 50 of 100 the bar covers about the left half. So a pixel 3 px inside the
                    // left edge is LimeGreen and one 3 px inside the right edge is not.
                    Assert.Equal(Color.LimeGreen.ToArgb(), bitmap.GetPixel(cell.Left + 3, y).ToArgb());
                    Assert.NotEqual(Color.LimeGreen.ToArgb(), bitmap.GetPixel(cell.Right - 3, y).ToArgb());
                }
            }
        }

        [Fact]
        public void GridTilesItsBackImageBehindTheRows()
        {
            using (SearchForm form = Ui.ShowSearchForm())
            {
                CustomDataGridView grid = Ui.Get<CustomDataGridView>(form, "dataGridView1");
                // The grid is expected to start with a back image already loaded.
                Assert.NotNull(grid.BackImage);
                // A solid red tile makes every tiled pixel red, whichever part of the tile lands
                // there.
                Bitmap tile = new Bitmap(8, 8);
                using (Graphics g = Graphics.FromImage(tile))
                {
                    g.Clear(Color.Red);
                }
                grid.BackImage = tile;
                using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
                    // The sampled point is 10 px above the bottom in the middle, below the header
                    // of this rowless grid, so it shows the background.
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(grid.Width / 2, grid.Height - 10).ToArgb());
                }
            }
        }
    }
}
