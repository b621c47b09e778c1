// Stand-in for DataCommand of Omnificence, the maker's library: runs a stored procedure in MariaDB through MySqlConnector.
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace Omnificence.DataAccessControl
{
    public class DataCommand
    {
        private readonly MySqlCommand _command;

        public DataCommand(string procedureName)
        {
            _command = new MySqlCommand(procedureName) { CommandType = CommandType.StoredProcedure };
        }

        public void Add(string name, object value, ParameterDirection direction)
        {
            _command.Parameters.Add(new MySqlParameter(name, value) { Direction = direction });
        }

        // Returns the procedure's result sets; the pages always ask for them.
        public object Execute(bool returnDataSet)
        {
            using (MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["DataAccessControl"].ConnectionString))
            {
                _command.Connection = connection;
                DataSet ds = new DataSet();
                new MySqlDataAdapter(_command).Fill(ds);
                return ds;
            }
        }
    }
}
