using Dapper;
using Device_Admin.Common;
using Npgsql;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Device_Admin.Bll
{
    /// <summary>
    /// Runs SQL on the PostgreSQL database of the "DeviceAdmin" connection string in Web.config.
    /// </summary>
    internal static class Db
    {
        private static NpgsqlConnection Open()
        {
            return new NpgsqlConnection(ConfigurationManager.ConnectionStrings["DeviceAdmin"].ConnectionString);
        }

        public static Result<List<T>, int> Query<T>(string sql, object param = null)
        {
            using (NpgsqlConnection conn = Open())
            {
                return new Result<List<T>, int> { Data = conn.Query<T>(sql, param).ToList() };
            }
        }

        /// <summary>
        /// Data is the number of rows that the statement changed.
        /// </summary>
        public static Result<int, int> Execute(string sql, object param)
        {
            using (NpgsqlConnection conn = Open())
            {
                return new Result<int, int> { Data = conn.Execute(sql, param) };
            }
        }
    }
}
