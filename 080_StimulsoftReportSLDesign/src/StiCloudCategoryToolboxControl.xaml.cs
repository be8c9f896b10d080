/*
 * Lays out a grid of ribbon buttons and fills each row from left to right before moving to the
 * next. The constructor fixes the row and column definitions once. AddButtons then places buttons
 * at a cursor held in row and col, which is kept between calls, so a later batch continues where
 * the previous one stopped.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
	internal sealed partial class StiCloudCategoryToolboxControl : UserControl
	{
		private int columns;
		private int row;
		private int col;

        public StiCloudCategoryToolboxControl(int rows, int columns)
		{
			this.InitializeComponent();

			this.columns = columns;

			for (int index = 0; index < rows; index++)
				this.gridItems.RowDefinitions.Add(new RowDefinition() { Height = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), MinHeight = 80 });

			for (int index = 0; index < columns; index++)
				this.gridItems.ColumnDefinitions.Add(new ColumnDefinition() { Width = new System.Windows.GridLength(0, System.Windows.GridUnitType.Star), MaxWidth = 150 });
		}

		public void AddButtons(List<RibbonButton> buttons)
		{
			foreach (RibbonButton button in buttons)
			{
				button.SetValue(Grid.RowProperty, row);
				button.SetValue(Grid.ColumnProperty, col);
				gridItems.Children.Add(button);
				col++;
				// Wraps the cursor at the column count. For example, with 3 columns the fourth
				// button lands at row 1, column 0.
				if (col == columns)
				{
					col = 0;
					row++;
				}
			}
		
		}
	}
}
