namespace FendeVel.Unity.Common.Views.TableView
{
    /// <summary>A selected cell of a table view: its row and column index.</summary>
    public class CellInfo
    {
        public CellInfo(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }
}
