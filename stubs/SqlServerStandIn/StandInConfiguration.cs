// The stand-in for SQL Server over PostgreSQL: EF6 configuration and provider factory.
// The hosts' App.config names StandInConfiguration as the entityFramework codeConfigurationType.
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;

namespace SqlServerStandIn
{
    /// <summary>Registers the stand-in's factory and provider services under <see cref="InvariantName"/>.</summary>
    public class StandInConfiguration : DbConfiguration
    {
        public const string InvariantName = "SqlServerStandIn";

        public StandInConfiguration()
        {
            // SetProviderFactory also registers the IProviderInvariantName that maps the factory back to the name.
            SetProviderFactory(InvariantName, StandInFactory.Instance);
            SetProviderServices(InvariantName, StandInProviderServices.Instance);
        }
    }

    /// <summary>Creates the stand-in's connections and commands; parameters are SqlParameters.</summary>
    public sealed class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() => new StandInConnection();

        public override DbCommand CreateCommand() => new StandInCommand();

        public override DbParameter CreateParameter() => new SqlParameter();
    }
}
