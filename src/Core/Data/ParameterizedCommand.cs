/*
 * Builds a database command by formatting a SQL template with a table and a field list, then adds
 * one parameter per field, named with a "$" prefix. Callers fill values by field through SetValue,
 * or reset all of them to DBNull with ClearValues. Disposing releases the command.
 */
using System.Data;
using Core.Extensions;
using Core.Patterns;

namespace Core.Data
{
    public class ParameterizedCommand<TTable, TField> : DisposableObject
    {
        public ParameterizedCommand(IDbConnection connection, string sqlFormat, TTable table, TField[] fieldNames)
        {
            Command = connection.CreateCommand();
            // The template's {0} receives the table and {1} receives the converted field list.
            Command.CommandText = String.Format(sqlFormat, table, fieldNames.ToDatabaseParameters());
            fieldNames.Enum(field =>
            {
                var p = Command.CreateParameter();
                // SetValue looks parameters up by this same "$"-prefixed name, so the two must
                // stay in step.
                p.ParameterName = $"${field}";
                Command.Parameters.Add(p);
            });
        }

        public void ClearValues() => Command.Parameters.Enum(p => ((IDbDataParameter)p).Value = DBNull.Value);

        public IDbCommand Command { get; private set; }

        protected override void OnDisposing()
        {
            Command.Dispose();
            Command = null;
        }

        public void SetValue(TField field, object value)
        {
            // Whitespace-only and empty strings are stored as database null, the same as a null
            // value.
            if (value is string s && String.IsNullOrWhiteSpace(s))
            {
                value = DBNull.Value;
            }
            ((IDbDataParameter)Command.Parameters[$"${field}"]).Value = value ?? DBNull.Value;
        }
    }
}
