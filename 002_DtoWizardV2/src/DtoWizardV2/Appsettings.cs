/*
 * Finds a solution's connection string. It locates the first .sln file and the first line naming
 * api.csproj, derives that project's folder, and reads appsettings.Development.local.json there.
 * It then decrypts ConnectionStrings:DefaultConnectionString with the file's ContextKey through
 * CryptoExtensions.Decrypt. Any miss or exception is written to the console and yields an empty
 * string.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace DtoWizardV2
{
    public static class Appsettings
    {
        public static string GetConnexionString(string solutionDirectory)
        {
            // This search runs before the try block, so an error reading the directory reaches the
            // caller. If there is no .sln file, solutionFile is null, ReadAllLines throws inside
            // the try, and the method returns "".
            var solutionFile = Directory.GetFiles(solutionDirectory, "*.sln").FirstOrDefault();

            var projectFileName = "api.csproj";
            var configName = "appsettings.Development.local.json";

            try
            {
                var lines = System.IO.File.ReadAllLines(solutionFile);

                // Rechercher la première ligne qui contient le nom du projet
                var projectLine = lines.FirstOrDefault(line => line.ToLower().Contains(projectFileName));

                if (projectLine != null)
                {
                    // Extraction du chemin du projet
                    var pathStartIndex = projectLine.IndexOf("src");
                    var pathEndIndex = projectLine.LastIndexOf("csproj");
                    // Example: a line containing "src\Api\Api.csproj" starts at "src" and ends
                    // before the last "csproj", so projectPath is "src\Api\Api.". The next line
                    // adds "csproj" back before taking the directory.
                    var projectPath = projectLine.Substring(pathStartIndex, pathEndIndex - pathStartIndex);

                    var jsonFilePath = Path.Combine(Path.GetDirectoryName(Path.Combine(Path.GetDirectoryName(solutionFile), projectPath + "csproj")), configName);

                    // Vérifier si le fichier de configuration existe
                    if (File.Exists(jsonFilePath))
                    {
                        var jsonContent = JObject.Parse(File.ReadAllText(jsonFilePath));
                        var connectionStringEncrypt = jsonContent["ConnectionStrings"]?["DefaultConnectionString"]?.ToString();
                        var contextKey = jsonContent["ContextKey"]?.ToString();

                        // A null ContextKey makes Decrypt fall back to the machine name. A value
                        // without the cipher prefix comes back unchanged.
                        if (connectionStringEncrypt != null) { return  connectionStringEncrypt.Decrypt(contextKey); }
                        else { Console.WriteLine("La clé DefaultConnectionString n'a pas été trouvée dans le fichier JSON."); }
                    }
                    else
                    {
                        Console.WriteLine("Le fichier " + configName + " n'a pas été trouvé dans le répertoire du projet.");
                    }

                    
                    
                }
                else
                {
                    foreach (var line in lines)
                    {
                        Console.WriteLine(line);
                    }
                    Console.WriteLine($"Le projet {projectFileName} n'a pas été trouvé dans la solution.");
                   
                }
            }
            catch (Exception ex)
            {
            
                Console.WriteLine("Une erreur s'est produite : " + ex.Message);
            }
            return "";
        }
    }
}
