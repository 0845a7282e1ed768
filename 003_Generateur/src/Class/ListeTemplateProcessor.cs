/*
 * Generates a TSX list page for a DTO type, one column snippet per public property other than
 * "Id". The constructor reads the page template and the date and string column snippets, throwing
 * FileNotFoundException if one is missing. ProcessTemplate picks a snippet per property, fills its
 * label, key-type and property-name placeholders, injects the joined columns into {{Content}},
 * then fills class and route placeholders. Only DateTime gets its own column snippet; every other
 * type uses the string one.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Text;

namespace Generateur.Class
{
    public class ListeTemplateProcessor : ITemplateProcessor
    {
        private readonly string templateContent;
        private readonly string dateTemplateContent;
        private readonly string stringTemplateContent;
        /// <summary>
        /// Key type name from Functions.GetKeyTypeName, substituted into each column snippet; null
        /// when the type has no "Id" property.
        /// </summary>
        public string TKey { get; set; }

        public string OutputPath { get; set; }
        public string TemplateFileName => "ListeTemplate.tsx";
        public string TemplateDateFileName => "ListeDateTemplate.tsx";
        public string TemplateStringFileName => "ListeStringTemplate.tsx";
        public string TemplateIntFileName => "ListeIntTemplate.tsx";
        public string route { get; set; }
        /// <summary>
        /// All "Dto" occurrences are removed: "CustomerDto" gives "Customer".
        /// </summary>
        private string ClassName => type.Name.Replace("Dto", "");
        private string projectName => type.Namespace.Split(".")[2];
        public Type type { get; set; }
        /// <summary>
        /// Templates are loaded here, so constructing this processor already fails if the template
        /// folder lacks one of the three files.
        /// </summary>
        public ListeTemplateProcessor(string templateFolderPath, string outputPath, string route, Type type)
        {
            templateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateFileName);
            dateTemplateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateDateFileName);
            stringTemplateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateStringFileName);
            this.type = type;
            OutputPath = outputPath;
            this.route = route;
            TKey = Functions.GetKeyTypeName(type);
        }

        public string ProcessTemplate()
        {
            // Column order follows GetProperties, whose order reflection does not guarantee.
            var properties = type.GetProperties();
            return BuildColumnsContent(properties, type.Name);
        }

        private string BuildColumnsContent(PropertyInfo[] properties, string className)
        {
            StringBuilder columns = new StringBuilder();
            foreach (var property in properties)
            {
                // Case-sensitive exact match; only a property named exactly "Id" is left out of
                // the columns.
                if (!property.Name.Equals("Id"))
                {
                    var templateContentForType = GetTemplateContentForType(property);
                    var columnInfo = BuildColumnInfo(property, templateContentForType);
                    columns.AppendLine(columnInfo);
                }
            }
            // Columns go in before the other replacements so placeholders such as {{ClassName}}
            // inside column snippets are also filled. "{{ClassName}}" is not a substring of
            // "{{ClassNameUpper}}", so the order of those two calls does not matter.
            return templateContent.Replace("{{Content}}", columns.ToString())
                .Replace("{{ClassName}}", className.Replace("Dto", ""))
                .Replace("{{RouteName}}", route)
                .Replace("{{ClassNameUpper}}", className.Replace("Dto", "").ToUpper())
                .Replace("{{RouteNameUpper}}", route.ToUpper());
        }

        private string BuildColumnInfo(PropertyInfo property, string templateContentForType)
        {
            // Without a Display attribute, or with one whose Name is null, the column header is
            // the C# property name.
            var displayAttr = property.GetCustomAttribute<DisplayAttribute>();
            var displayName = displayAttr?.Name ?? property.Name;
            return templateContentForType
            .Replace("{{DisplayName}}", displayName)
            .Replace("{{TKey}}", TKey)
            .Replace("{{PropertyName}}", ConvertFirstLetterToLowerCase(property.Name));
        }

        /// <summary>
        /// Lowercases the first letter of the second dotted segment only: "Row.Total.Value" gives
        /// "Row.total.Value".
        /// </summary>
        private static string ConvertToCamelCase(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            var parts = input.Split('.');
            if (parts.Length > 1)
            {
                // Convertir uniquement la première lettre de la portion après le point
                parts[1] = ConvertFirstLetterToLowerCase(parts[1]);
                return string.Join(".", parts);
            }
            return input; // Retourner l'entrée telle quelle si elle ne suit pas le format attendu
        }

        /// <summary>
        /// Uses char.ToLower on the first character only: "CreatedAt" becomes "createdAt".
        /// </summary>
        private static string ConvertFirstLetterToLowerCase(string input)
        {
            if (string.IsNullOrEmpty(input))
                return input;

            char[] a = input.ToCharArray();
            a[0] = char.ToLower(a[0]);
            return new string(a);
        }

        private string GetTemplateContentForType(PropertyInfo property)
        {
            string templateContentForType = null;
            // Exact type test: DateTime? is a different type and gets the string snippet, as do
            // int and all other types.
            if (property.PropertyType == typeof(DateTime))
            {
                templateContentForType = dateTemplateContent;
            }
            else if (property.PropertyType == typeof(string))
            {
                templateContentForType = stringTemplateContent;
            }
            else if (property.PropertyType == typeof(int))
            {
                templateContentForType = stringTemplateContent;
            }
            else
            {
                // Valeur par défaut pour les autres types
                templateContentForType = stringTemplateContent;
            }

            return templateContentForType;
        }

        public string GetFileName()
        {
            // "CustomerDto" gives "CustomerListPage.tsx", matching the import line written into
            // the route configuration.
            return ClassName + "ListPage.tsx";
        }
    }
}
