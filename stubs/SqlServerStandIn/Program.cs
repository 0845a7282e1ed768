// Stand-in for SQL Server: SqlServerStandIn <port> <schema.sql> serves the tables of the schema
// script on 127.0.0.1:<port> until it is stopped.
using SqlServerStandIn;

if (args.Length < 2)
{
    Console.WriteLine("SqlServerStandIn <port> <schema.sql>");
    return;
}
new TdsServeur(new Catalogue(File.ReadAllText(args[1]))).Ecouter(int.Parse(args[0]));
