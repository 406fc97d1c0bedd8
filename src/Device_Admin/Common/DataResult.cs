namespace Device_Admin.Common
{
    /// <summary>
    /// One page of a grid: its rows and the total row count, as {"Rows": [...], "Total": n}.
    /// </summary>
    public class DataResult<T1, T2>
    {
        public DataResult(T1 rows, T2 total)
        {
            Rows = rows;
            Total = total;
        }

        public T1 Rows { get; set; }

        public T2 Total { get; set; }
    }
}
