// The stand-in for SQL Server over PostgreSQL: EF6 provider services. The manifest and the SQL that EF
// writes come from EF's own SQL Server provider; the stand-in's command runs that SQL on PostgreSQL.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;
using System.Linq;

namespace SqlServerStandIn
{
    public sealed class StandInProviderServices : DbProviderServices
    {
        public static readonly StandInProviderServices Instance = new StandInProviderServices();

        private const string ManifestToken = "2012";

        // Never asks a server: EF would otherwise open a SqlConnection to learn the version.
        protected override string GetDbProviderManifestToken(DbConnection connection) => ManifestToken;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) =>
            SqlProviderServices.Instance.GetProviderManifest(ManifestToken);

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            new StandInCommandDefinition(SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree));

        /// <summary>Turns each SqlCommand that EF's SQL Server provider builds into a stand-in command.</summary>
        private sealed class StandInCommandDefinition : DbCommandDefinition
        {
            private readonly DbCommandDefinition _sqlDefinition;

            public StandInCommandDefinition(DbCommandDefinition sqlDefinition)
            {
                _sqlDefinition = sqlDefinition;
            }

            public override DbCommand CreateCommand()
            {
                var sqlCommand = (SqlCommand)_sqlDefinition.CreateCommand();
                var command = new StandInCommand { CommandText = sqlCommand.CommandText, CommandType = sqlCommand.CommandType };
                var parameters = sqlCommand.Parameters.Cast<SqlParameter>().ToArray();
                sqlCommand.Parameters.Clear();
                foreach (var parameter in parameters)
                {
                    command.Parameters.Add(parameter);
                }
                return command;
            }
        }
    }
}
