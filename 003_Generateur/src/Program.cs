/*
 * Command-line entry point: takes at least nine arguments read by ArgumentIndex positions, loads
 * the given DLL, and generates code for types under the target namespace. CreateFiles writes new
 * files for each generation attribute on a type, and UpdateExistingFiles then patches the route
 * enum and route configuration files. Any path argument equal to "ignore" disables that output.
 * Exceptions are caught and printed, so failures show as console messages rather than a crash.
 */
using Generateur.Class;
using Generateur.Enum;
using System.Reflection;

namespace Generateur
{
    internal class Program
    {
        static void Main(string[] args)
        {
            // With fewer than nine arguments nothing is loaded; the message is printed and Main
            // returns.
            if (args.Length < 9)
            {
                Console.WriteLine("Générateur de code : paramètres manquants.");
                return;
            }
            string dllPath = args[(int)ArgumentIndex.DllPath];
            string targetNamespace = args[(int)ArgumentIndex.TargetNamespace];

            try
            {
                // On s'assure que si la DLL référence d'autres assemblies, nous puissions les charger s'ils sont dans le même répertoire.
                string dllDirectory = Path.GetDirectoryName(dllPath) ?? "";
                // Registered before LoadFrom so that assemblies the DLL references can be found
                // next to it during type loading.
                AppDomain.CurrentDomain.AssemblyResolve += (sender, resolveArgs) =>
                {
                    try
                    {
                        var assemblyName = new AssemblyName(resolveArgs.Name);
                        // Looks only for "<simple name>.dll" in the DLL's folder; version and
                        // culture in the requested name are ignored.
                        string potentialPath = Path.Combine(dllDirectory, assemblyName.Name + ".dll");
                        if (File.Exists(potentialPath))
                        {
                            return Assembly.LoadFrom(potentialPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"Avertissement : Impossible de charger la dépendance {resolveArgs.Name}: {ex.Message}");
                    }
                    // Returning null lets the runtime's normal resolution failure happen.
                    return null;
                };

                Assembly assembly = Assembly.LoadFrom(dllPath);
                // Files are created first, then existing route files are patched; the two steps
                // select types separately.
                CreateFiles(assembly, args, targetNamespace);
                UpdateExistingFiles(assembly, args, targetNamespace);
            }
            catch (Exception ex)
            {
                // ToString includes the stack trace and inner exceptions.
                Console.WriteLine($"Erreur : {ex.ToString()}");
            }
        }

        /// <summary>
        /// When some types fail to load, the ones that did load are still returned (nulls removed)
        /// and at most three loader messages are printed.
        /// </summary>
        private static Type[] SafeGetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                Console.WriteLine($"Avertissement : Certains types n'ont pas pu être chargés. {ex.LoaderExceptions.Length} erreurs détectées.");
                // Afficher les détails des 3 premières erreurs
                foreach (var le in ex.LoaderExceptions.Take(3).Where(e => e != null))
                {
                    Console.WriteLine($"  - {le!.Message}");
                }
                return ex.Types.Where(t => t != null).ToArray()!;
            }
        }

        private static void UpdateExistingFiles(Assembly assembly, string[] args, string targetNamespace)
        {
            // Namespace prefix match ignores case: target "App.Dto" matches "app.dto.Sales" and
            // also "App.DtoExtra".
            var types = SafeGetTypes(assembly)
                .Where(type =>
                    type.Namespace != null &&
                    type.Namespace.ToLower().StartsWith(targetNamespace.ToLower()) &&
                    type.GetCustomAttribute<Jalvoto.Core.Generateur.Attribut.GenerateRouteEnum>() != null
                ).ToArray();
            // "ignore" is compared case-sensitively, so "Ignore" would be taken as a file path.
            if (types.Any() && args[(int)ArgumentIndex.FilePathRouteEnum] != "ignore")
            {
                RouteEnumTemplateProcessor.AddEnumLines(args[(int)ArgumentIndex.FilePathRouteEnum], types);
            }

            // Types are enumerated again, so any load warnings print a second time.
            var routeConfigTypes = SafeGetTypes(assembly)
                .Where(type =>
                    type.Namespace != null &&
                    type.Namespace.ToLower().StartsWith(targetNamespace.ToLower()) &&
                    type.GetCustomAttribute<Jalvoto.Core.Generateur.Attribut.GenerateRouteConfig>() != null
                ).ToArray();

            if (routeConfigTypes.Any() && args[(int)ArgumentIndex.FilePathRouteConfig] != "ignore")
            {
                RouteConfigTemplateProcessor.AddRouteLines(args[(int)ArgumentIndex.FilePathRouteConfig], routeConfigTypes);
            }
        }

        /// <summary>
        /// A type whose attributes cannot be read, for example because an attribute's assembly is
        /// missing, is excluded after a warning.
        /// </summary>
        private static bool MatchesTemplate(Type type)
        {
            try
            {
                return
                type.GetCustomAttribute<Jalvoto.Core.Generateur.Attribut.GenerateController>() != null ||
                type.GetCustomAttribute<Jalvoto.Core.Generateur.Attribut.GenerateListe>() != null ||
                type.GetCustomAttribute<Jalvoto.Core.Generateur.Attribut.GenerateFiche>() != null ||
                type.GetCustomAttribute<Jalvoto.Core.Generateur.Attribut.GenerateService>() != null ||
                type.GetCustomAttribute<Jalvoto.Core.Generateur.Attribut.GenerateTest>() != null;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Avertissement : Impossible de vérifier les attributs du type {type.Name}: {ex.Message}");
                return false;
            }
        }

        private static void CreateFiles(Assembly assembly, string[] args, string targetNamespace)
        {
            var types = SafeGetTypes(assembly)
                .Where(type =>
                    type.Namespace != null &&
                    type.Namespace.ToLower().StartsWith(targetNamespace.ToLower()) &&
                            MatchesTemplate(type)
                ).ToArray();
            foreach (var type in types)
            {
                ProcessType(type, args);
            }
        }


        /// <summary>
        /// route is the last namespace segment, e.g. "Sales" for "App.Dto.Sales", and becomes the
        /// output subfolder. Inherited attributes are included. An exception aborts the remaining
        /// attributes of this type only; other types continue.
        /// </summary>
        private static void ProcessType(Type type, string[] args)
        {
            try
            {
                var customAttributes = type.GetCustomAttributes(true);
                string route = Functions.GetLastNamespaceSegment(type);
                if (customAttributes != null)
                {
                    foreach (var customAttribute in customAttributes)
                    {
                        ITemplateProcessor templateProcessor = GetTemplateProcessor(customAttribute, args, type, route);


                        if (templateProcessor != null)
                        {
                            ProcessTemplate(type, templateProcessor, route);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Avertissement : Impossible de traiter le type {type.Name}: {ex.Message}");
            }
        }

        private static void ProcessTemplate(Type type, ITemplateProcessor templateProcessor, string route)
        {
            // The output root must already exist; only the route subfolder beneath it is created.
            if (Directory.Exists(templateProcessor.OutputPath))
            {

                string fileContent = templateProcessor.ProcessTemplate();
                // Output "out", route "Sales" and file "CustomerListPage.tsx" give
                // out/Sales/CustomerListPage.tsx.
                string filePath = Path.Combine(templateProcessor.OutputPath, route, templateProcessor.GetFileName());
                string directory = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // Existing files are never overwritten, so rerunning the generator keeps edited
                // output.
                if (!File.Exists(filePath))
                {
                    File.WriteAllText(filePath, fileContent);
                    Console.WriteLine($"   - Fichier {templateProcessor.GetFileName()} créé dans {filePath}");
                }
                else
                {
                    Console.WriteLine($"   - Fichier {templateProcessor.GetFileName()} existe déjà dans {filePath}. Ignoré.");
                }
            }
            else
            {
                Console.WriteLine($"{templateProcessor.OutputPath} n'existe pas. Ignoré.");
            }
        }

        /// <summary>
        /// Matches the attribute by type; any other attribute, such as GenerateRouteEnum, yields
        /// null. Processor constructors read their templates, so a missing template throws here and
        /// ProcessType reports it.
        /// </summary>
        private static ITemplateProcessor GetTemplateProcessor(object customAttribute, string[] args, Type type, string route)
        {
            var templateFolderPath = args[(int)ArgumentIndex.PathTemplate];

            switch (customAttribute)
            {
                case Jalvoto.Core.Generateur.Attribut.GenerateTest:
                    if (args[(int)ArgumentIndex.PathTest] == "ignore") { return null; }
                    return new TestTemplateProcessor(templateFolderPath, args[(int)ArgumentIndex.PathTest], route, type);
                case Jalvoto.Core.Generateur.Attribut.GenerateService:
                    if (args[(int)ArgumentIndex.PathService] == "ignore") { return null; }
                    return new ServiceTemplateProcessor(templateFolderPath, args[(int)ArgumentIndex.PathService], route, type);
                case Jalvoto.Core.Generateur.Attribut.GenerateController:
                    if (args[(int)ArgumentIndex.PathController] == "ignore") { return null; }
                    return new ControllerTemplateProcessor(templateFolderPath, args[(int)ArgumentIndex.PathController], route, type);
                // List and edit pages share the PathTS folder.
                case Jalvoto.Core.Generateur.Attribut.GenerateListe:
                    if (args[(int)ArgumentIndex.PathTS] == "ignore") { return null; }
                    return new ListeTemplateProcessor(templateFolderPath, args[(int)ArgumentIndex.PathTS], route, type);
                case Jalvoto.Core.Generateur.Attribut.GenerateFiche:
                    if (args[(int)ArgumentIndex.PathTS] == "ignore") { return null; }
                    return new FicheTemplateProcessor(templateFolderPath, args[(int)ArgumentIndex.PathTS], route, type);
                default:
                    return null;
            }
        }
    }
}
