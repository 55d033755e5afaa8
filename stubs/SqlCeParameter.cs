// Stand-in for SQL Server Compact's SqlCeParameter: a named value that SqlDatabase hands to SQLite.
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public class SqlCeParameter : DbParameter
    {
        public SqlCeParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        /// <summary>
        /// Does nothing in this stub; SQL Server Compact's SqlCeParameter resets DbType to match
        /// Value.
        /// </summary>
        public override void ResetDbType()
        {
        }
    }
}
