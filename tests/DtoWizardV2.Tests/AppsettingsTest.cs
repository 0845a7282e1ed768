/*
 * Tests Appsettings.GetConnexionString on a temporary solution folder. The folder holds a .sln
 * naming a Demo.Api project and, in src/Demo.Api, an appsettings.Development.local.json with a
 * ContextKey and a DefaultConnectionString. A plain string is read whether or not the solution
 * path ends with a separator. A value prefixed cipher- is decrypted with the ContextKey. A project
 * entry pointing at Demo.Web.csproj gives an empty string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DtoWizardV2;
using Xunit;

namespace DtoWizardV2.Tests
{
    public class AppsettingsTest
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test writes into its own GUID
        /// folder.
        /// </summary>
        private readonly string solution = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        private void EcrireSolution(string projet, string connexion, string contextKey = null) =>
            EcrireSolution(solution, projet, connexion, contextKey);

        /// <summary>Writes a solution folder whose api project has the given connection string beside it.</summary>
        internal static void EcrireSolution(string solution, string projet, string connexion, string contextKey = null)
        {
            Directory.CreateDirectory(Path.Combine(solution, "src", "Demo.Api"));
            // The project path is written relative to the solution, with backslashes as in a .sln
            // file: src\Demo.Api\ followed by the given project file.
            File.WriteAllText(Path.Combine(solution, "Demo.sln"),
                "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Demo.Api\", \"src\\Demo.Api\\" + projet + "\", \"{5B1F2E0A-1C1D-4E4B-9E63-0C1F7E6A1A10}\"\nEndProject\n");
            // A null contextKey is written as JSON null, any other as a quoted string. The
            // connection string goes in unescaped, so it must hold no quote or backslash.
            File.WriteAllText(Path.Combine(solution, "src", "Demo.Api", "appsettings.Development.local.json"),
                "{ \"ContextKey\": " + (contextKey == null ? "null" : "\"" + contextKey + "\"")
                + ", \"ConnectionStrings\": { \"DefaultConnectionString\": \"" + connexion + "\" } }");
        }

        [Fact]
        public void Chaine_en_clair_lue_a_cote_du_projet_api()
        {
            EcrireSolution("Demo.Api.csproj", "Server=127.0.0.1,14330;Database=Demo;");

            Assert.Equal("Server=127.0.0.1,14330;Database=Demo;", Appsettings.GetConnexionString(solution));
            Assert.Equal("Server=127.0.0.1,14330;Database=Demo;", Appsettings.GetConnexionString(solution.TrimEnd(Path.DirectorySeparatorChar)));
        }

        [Fact]
        public void Chaine_cipher_dechiffree_avec_la_ContextKey()
        {
            const string cle = "cle-de-16-chars!";
            byte[] chiffre;
            using (var aes = Aes.Create())
            {
                // The 16 ASCII characters give a 16-byte AES key. Aes.Create defaults to CBC with
                // PKCS7 padding, and the payload is the IV followed by the encrypted bytes,
                // base64-encoded after cipher-.
                aes.Key = Encoding.UTF8.GetBytes(cle);
                var clair = Encoding.UTF8.GetBytes("Server=127.0.0.1,14330;Database=Demo;");
                var donnees = aes.CreateEncryptor().TransformFinalBlock(clair, 0, clair.Length);
                chiffre = new byte[aes.IV.Length + donnees.Length];
                Buffer.BlockCopy(aes.IV, 0, chiffre, 0, aes.IV.Length);
                Buffer.BlockCopy(donnees, 0, chiffre, aes.IV.Length, donnees.Length);
            }
            EcrireSolution("Demo.Api.csproj", "cipher-" + Convert.ToBase64String(chiffre), cle);

            Assert.Equal("Server=127.0.0.1,14330;Database=Demo;", Appsettings.GetConnexionString(solution));
        }

        [Fact]
        public void Sans_projet_api_dans_la_solution_chaine_vide()
        {
            EcrireSolution("Demo.Web.csproj", "Server=127.0.0.1,14330;Database=Demo;");

            Assert.Equal("", Appsettings.GetConnexionString(solution));
        }
    }
}
