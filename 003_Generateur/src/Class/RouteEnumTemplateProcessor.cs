using System.Text.RegularExpressions;

namespace Generateur.Class
{
    public class RouteEnumTemplateProcessor
    {
        public static void AddEnumLines(string filePath, Type[] RouteEnumToAdd)
        {
            // The file is read once and then kept in memory, so the duplicate check also sees the
            // lines this loop added for earlier types.
            var fileLines = File.ReadAllLines(filePath);

            foreach (var route in RouteEnumToAdd)
            {


                var ClassName = route.Name.Replace("Dto", "");
                var namespacelasty = Functions.GetLastNamespaceSegment(route);

                // "SalesOrder" becomes "sales-order"; the enum key removes the hyphen, giving
                // "SALESORDER".
                var namespacekebblecase = ConvertPascalToKebab(namespacelasty).ToLower();
                var classnamekebblecase = ConvertPascalToKebab(ClassName).ToLower();

                var codeToAdd = new[]
                {
                $"  {namespacekebblecase.Replace("-","").ToUpper()}_{ClassName.ToUpper()} = '/{namespacekebblecase}/{classnamekebblecase}',",
                $"  {namespacekebblecase.Replace("-","").ToUpper()}_{ClassName.ToUpper()}_EDIT = '/{namespacekebblecase}/{classnamekebblecase}/edit/:id',",
                $"  {namespacekebblecase.Replace("-","").ToUpper()}_{ClassName.ToUpper()}_ADD = '/{namespacekebblecase}/{classnamekebblecase}/create/',"
                };
                if (codeToAdd.All(line => fileLines.Contains(line)))
                {

                    Console.WriteLine("RouteEnum " + ClassName + " Les lignes sont déjà présentes dans le fichier. ");

                    continue;
                }
                // Trouver l'index de la dernière accolade fermante du fichier
                var lastIndex = Array.LastIndexOf(fileLines, "}");

                if (lastIndex == -1)
                {

                    Console.WriteLine("Aucune accolade fermante trouvée dans le fichier.");
                    continue;
                }
                // Ajouter avant cette accolade les lignes qui manquent
                fileLines = fileLines.Take(lastIndex)
                    .Concat(codeToAdd.Where(line => !fileLines.Contains(line)))
                    .Concat(fileLines.Skip(lastIndex))
                    .ToArray();

                // The file is written after each type, so an exception mid-loop keeps the earlier
                // additions.
                File.WriteAllLines(filePath, fileLines);

                Console.WriteLine("RouteEnum " + ClassName + " ajoutées avec succès.");

            }

        }
        private static string ConvertPascalToKebab(string pascalCase)
        {
            // Utilisation d'expressions régulières pour ajouter un tiret avant chaque lettre majuscule
            return Regex.Replace(pascalCase, @"(\p{Lu})", "-$1").TrimStart('-').ToLower();
        }
    }
}
