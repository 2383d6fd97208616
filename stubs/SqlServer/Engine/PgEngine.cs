// Stand-in for Microsoft SQL Server (see README): the T-SQL engine on PostgreSQL.
namespace SqlServerStandIn.Engine
{
    public sealed partial class PgEngine : IEngine
    {
        readonly string _pg, _dbFolder, _user, _password;

        public PgEngine(string pgConnectionString, string dbFolder, string user, string password)
        {
            _pg = pgConnectionString; _dbFolder = dbFolder; _user = user; _password = password;
        }

        public bool CheckLogin(string user, string password) =>
            string.Equals(user, _user, StringComparison.OrdinalIgnoreCase) && password == _password;

        public ISession OpenSession(string database, string user) => throw new NotImplementedException();
    }
}
