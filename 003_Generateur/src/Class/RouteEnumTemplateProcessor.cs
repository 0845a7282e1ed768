/*
 * Adds route enum members to an existing TypeScript file: for each type, three members (list,
 * edit, create) are inserted before the file's last line that is exactly "}". The file is read
 * once; the updated lines are kept in memory and written back after each type, so later types see
 * earlier insertions. Only missing members are added, and a type whose three lines are all present
 * is skipped.
 */
using System.Text.RegularExpressions;

namespace Generateur.Class
{
    public class RouteEnumTemplateProcessor
    {
        public static void AddEnumLines(string filePath, Type[] typesToAdd)
        {
            var fileLines = File.ReadAllLines(filePath);

            foreach (var type in typesToAdd)
            {


                var ClassName = type.Name.Replace("Dto", "");
                var lastNamespaceSegment = Functions.GetLastNamespaceSegment(type);

                // "SalesOrder" gives "sales-order", used in URL paths, while the enum prefix drops
                // the hyphens.
                var namespaceKebabCase = ConvertPascalToKebab(lastNamespaceSegment).ToLower();
                var classNameKebabCase = ConvertPascalToKebab(ClassName).ToLower();

                // Namespace segment "SalesOrder" and class "CustomerAddress" give "
                // SALESORDER_CUSTOMERADDRESS = '/sales-order/customer-address'," plus _EDIT ending
                // in "/edit/:id" and _ADD ending in "/create/".
                var codeToAdd = new[]
                {
                $"  {namespaceKebabCase.Replace("-","").ToUpper()}_{ClassName.ToUpper()} = '/{namespaceKebabCase}/{classNameKebabCase}',",
                $"  {namespaceKebabCase.Replace("-","").ToUpper()}_{ClassName.ToUpper()}_EDIT = '/{namespaceKebabCase}/{classNameKebabCase}/edit/:id',",
                $"  {namespaceKebabCase.Replace("-","").ToUpper()}_{ClassName.ToUpper()}_ADD = '/{namespaceKebabCase}/{classNameKebabCase}/create/',"
                };
                // Exact whole-line comparison, so a member with different spacing counts as
                // missing.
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

                File.WriteAllLines(filePath, fileLines);

                Console.WriteLine("RouteEnum " + ClassName + " ajoutées avec succès.");

            }

        }
        /// <summary>
        /// Prefixes each uppercase letter with a hyphen and drops a leading one: "HTTPClient" gives
        /// "h-t-t-p-client".
        /// </summary>
        private static string ConvertPascalToKebab(string pascalCase)
        {
            // Utilisation d'expressions régulières pour ajouter un tiret avant chaque lettre majuscule
            return Regex.Replace(pascalCase, @"(\p{Lu})", "-$1").TrimStart('-').ToLower();
        }
    }
}
