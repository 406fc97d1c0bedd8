namespace Device_Admin.Common
{
    /// <summary>
    /// What a service call gives back; Data is the value that an action returns.
    /// </summary>
    public class Result<T1, T2>
    {
        public T1 Data { get; set; }
    }
}
