/*
 * A grid cell that draws its integer value as a bar filled in proportion to the value between
 * Mimimum and Maximum, with the value written over it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace niconicoSeigaGetter
{
    /// <summary>
    /// Only Clone and Paint are overridden; everything else behaves as a plain text box cell.
    /// </summary>
    class DataGridViewProgressBarCell : DataGridViewTextBoxCell
    {
        private int maximumValue;
        private int mimimumValue;

        /// <summary>
        /// The default range of 0 to 100 lets an int value read directly as a percentage.
        /// </summary>
        public DataGridViewProgressBarCell()
        {
            this.maximumValue = 100;
            this.mimimumValue = 0;
        }

        public int Maximum
        {
            get
            {
                return maximumValue;
            }
            set
            {
                maximumValue = value;
            }
        }

        public int Mimimum
        {
            get
            {
                return mimimumValue;
            }
            set
            {
                mimimumValue = value;
            }
        }

        /// <summary>
        /// 最大値・最小値もコピーする
        /// </summary>
        public override object Clone()
        {
            // The grid creates each row's cell by cloning the column's template cell, so without
            // these two copies every row would fall back to 0 and 100.
            DataGridViewProgressBarCell cell = (DataGridViewProgressBarCell)base.Clone();
            cell.Maximum = this.Maximum;
            cell.Mimimum = this.Mimimum;
            return cell;
        }

        /// <summary>
        /// Paints in three layers: the base cell with its text suppressed, then a filled bar, then
        /// the value as centred text on top.
        /// </summary>
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
            int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue,
            string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            // 値を範囲内に収める
            int intValue = (value is int) ? (int)value : mimimumValue;
            // Clamps into the range. With 0 and 100, a value of 130 becomes 100 and -5 becomes 0.
            // A value that is not an int, such as null, is drawn as the minimum.
            intValue = Math.Max(mimimumValue, Math.Min(maximumValue, intValue));
            // The filled fraction is from 0.0 to 1.0. With a range of 0 to 100 and a value of 40,
            // it is 0.4. If Maximum is not above Mimimum, the bar stays empty instead of dividing
            // by zero or by a negative span.
            double rate = (maximumValue > mimimumValue) ? (double)(intValue - mimimumValue) / (maximumValue - mimimumValue) : 0;

            // 背景と枠線を描画
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, "",
                errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

            // バーを描画
            Rectangle border = this.BorderWidths(advancedBorderStyle);
            // The cell area inside its borders, so that the bar and the text do not cover the grid
            // lines.
            Rectangle paintRect = new Rectangle(
                cellBounds.Left + border.Left,
                cellBounds.Top + border.Top,
                cellBounds.Width - border.Left - border.Right,
                cellBounds.Height - border.Top - border.Bottom);
            // Inset by one pixel at the left and two at top and bottom. For an inner width of 102
            // at a rate of 0.4, the bar is (102 - 2) * 0.4 = 40 pixels wide; the cast truncates
            // toward zero.
            Rectangle barRect = new Rectangle(paintRect.Left + 1, paintRect.Top + 2,
                (int)((paintRect.Width - 2) * rate), paintRect.Height - 4);
            graphics.FillRectangle(Brushes.LimeGreen, barRect);

            // 値を文字で描画
            if ((paintParts & DataGridViewPaintParts.ContentForeground) == DataGridViewPaintParts.ContentForeground)
            {
                // Shows the clamped value followed by '%', centred over the whole inner area in
                // the cell style's font and fore colour.
                TextRenderer.DrawText(graphics, intValue.ToString() + "%", cellStyle.Font, paintRect, cellStyle.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
