namespace FendeVel.Unity.DatabaseConnection.Views.ShowTableView
{
    /// <summary>One bar of a table's graph: a value of the charted field, how many rows hold it, and that count
    /// as a share of the largest count (0 to 1).</summary>
    public class TableGraphBar
    {
        public string Value { get; set; }

        public int Count { get; set; }

        public double Share { get; set; }
    }
}
