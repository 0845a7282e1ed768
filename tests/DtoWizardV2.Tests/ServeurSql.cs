/*
 * Test fixture that climbs from the test binaries to the first folder holding stubs. It then
 * starts the built SqlServerStandIn with its schema.sql on a free loopback port and writes a
 * temporary solution whose api settings point at that server. Dispose kills the process if it is
 * still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace DtoWizardV2.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free port with its sample schema, and writes a solution
    /// folder whose settings point at it.
    /// </summary>
    public sealed class ServeurSql : IDisposable
    {
        private readonly Process serveur;
        public string Solution { get; } = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        public string ConnexionString { get; }

        public ServeurSql()
        {
            var racine = AppDomain.CurrentDomain.BaseDirectory;
            // If no ancestor has a stubs folder, GetDirectoryName reaches the root and returns
            // null, and Path.Combine then throws.
            while (!Directory.Exists(Path.Combine(racine, "stubs")))
            {
                racine = Path.GetDirectoryName(racine.TrimEnd(Path.DirectorySeparatorChar));
            }
            // Port 0 lets the system pick a free port. It is released at once so the server
            // process can bind it.
            var ecoute = new TcpListener(IPAddress.Loopback, 0);
            ecoute.Start();
            var port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
            ecoute.Stop();
            var standIn = Path.Combine(racine, "stubs", "SqlServerStandIn");
            serveur = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{Path.Combine(standIn, "bin", "Debug", "net10.0", "SqlServerStandIn.dll")}\" {port} \"{Path.Combine(standIn, "schema.sql")}\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its listening line, so the port is open before any
            // test connects.
            serveur.StandardOutput.ReadLine();

            ConnexionString = $"Data Source=127.0.0.1,{port};Initial Catalog=Demo;User ID=sa;Password=demo;";
            AppsettingsTest.EcrireSolution(Solution, "Demo.Api.csproj", ConnexionString);
        }

        public void Dispose()
        {
            if (!serveur.HasExited)
            {
                serveur.Kill();
            }
        }
    }
}
