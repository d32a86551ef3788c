/*
 * Moves the action chain from a grid element to one of its cells, chosen by Row and Column through
 * the grid pattern.
 */
namespace BizUnit.UIAutomation.Core.Actions
{
    using System.Windows.Automation;

    public class GotoGridCellAction: IAction
    {
        private int row = 0;
        public int Row
        {
            get { return row; }
            set { row = value; }
        }

        private int column = 0;
        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        public void Execute(ref AutomationElement element)
        {
            GridPattern grid = (GridPattern) element.GetCurrentPattern(GridPattern.Pattern);
            // The caller's element is replaced by reference, so later actions in the same chain
            // act on the cell. Both indexes are zero-based and default to 0.
            element = grid.GetItem(row, column);
        }
    }
}
