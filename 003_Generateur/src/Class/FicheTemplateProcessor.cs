/*
 * Generates a TSX add/edit page for a DTO type by reflecting over its public properties. The
 * constructor reads the page template and three field snippets (date, string, int) from the
 * template folder, so a missing file throws FileNotFoundException before any output is made.
 * ProcessTemplate walks every property except "Id", picks a snippet by property type, fills that
 * snippet's label, key-type and property-name placeholders, then injects all snippets into the
 * page template's {{Content}} and fills the class and route placeholders. GetFileName supplies the
 * name that Program combines with the output folder and route segment.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Text;

namespace Generateur.Class
{
    public class FicheTemplateProcessor : ITemplateProcessor
    {
        private readonly string templateContent;
        private readonly string dateTemplateContent;
        private readonly string stringTemplateContent;
        private readonly string intTemplateContent;
        /// <summary>
        /// Type name of the "Id" property as resolved by Functions.GetKeyTypeName; it is
        /// substituted into every field snippet.
        /// </summary>
        public string TKey { get; set; }


        public string OutputPath { get; set; }
        public string TemplateFileName => "FicheTemplate.tsx";
        public string TemplateDateFileName => "FicheDateTemplate.tsx";
        public string TemplateStringFileName => "FicheStringTemplate.tsx";
        public string TemplateIntFileName => "FicheIntTemplate.tsx";
        public string route { get; set; }
        /// <summary>
        /// Replace removes every "Dto" occurrence, not only a suffix: "OrderDtoLineDto" gives
        /// "OrderLine".
        /// </summary>
        private string ClassName => type.Name.Replace("Dto", "");
        public Type type { get; set; }
        /// <summary>
        /// Third dot-separated namespace segment; a namespace with fewer than three segments makes
        /// this getter throw.
        /// </summary>
        private string projectName => type.Namespace.Split(".")[2];

        /// <summary>
        /// route is the last namespace segment passed by Program, and all four templates are read
        /// eagerly here rather than on first use.
        /// </summary>
        public FicheTemplateProcessor(string templateFolderPath, string outputPath, string route, Type type)
        {
            templateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateFileName);
            dateTemplateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateDateFileName);
            stringTemplateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateStringFileName);
            intTemplateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateIntFileName);
            this.route = route;
            this.type = type;
            OutputPath = outputPath;
            TKey = Functions.GetKeyTypeName(type);
        }

        public string ProcessTemplate()
        {
            // Reflection does not guarantee property order, so field order in the generated page
            // follows whatever GetProperties returns.
            var properties = type.GetProperties();
            return BuildFieldsContent(properties, type.Name);
        }

        private string BuildFieldsContent(PropertyInfo[] properties, string className)
        {
            StringBuilder fields = new StringBuilder();
            foreach (var property in properties)
            {
                // The match is exact and case-sensitive, so a key named "ID" or "id" would still
                // get a field.
                if (!property.Name.Equals("Id"))
                {
                    var templateContentForType = GetTemplateContentForType(property);
                    var fieldInfo = BuildFieldInfo(property, templateContentForType);
                    fields.AppendLine(fieldInfo);
                }
            }
            // {{Content}} is replaced first so that class and route placeholders inside the
            // injected snippets are filled by the later calls. For "CustomerDto" with route
            // "Sales": Customer, CUSTOMER, Sales, SALES.
            return templateContent.Replace("{{Content}}", fields.ToString())
                .Replace("{{ClassName}}", className.Replace("Dto", ""))
                .Replace("{{RouteName}}", route)
                .Replace("{{ClassNameUpper}}", className.Replace("Dto", "").ToUpper())
                .Replace("{{RouteNameUpper}}", route.ToUpper());
        }

        private string BuildFieldInfo(PropertyInfo property, string templateContentForType)
        {
            // The label is the Display attribute's Name when one is set, otherwise the raw
            // property name; BirthDate without the attribute gives label "BirthDate" and property
            // name "birthDate".
            var displayAttr = property.GetCustomAttribute<DisplayAttribute>();
            var displayName = displayAttr?.Name ?? property.Name;

            return templateContentForType
            .Replace("{{DisplayName}}", displayName)
            .Replace("{{TKey}}", TKey)
            .Replace("{{PropertyName}}", ConvertFirstLetterToLowerCase(property.Name));
        }

        /// <summary>
        /// Only the segment after the first dot is changed: "Order.Customer.Name" gives
        /// "Order.customer.Name"; input without a dot comes back unchanged.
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
        /// Lowercases only the first character, so "FirstName" gives "firstName" but "URL" gives
        /// "uRL".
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
            // Comparison is on the exact type, so DateTime? and int? are Nullable types and fall
            // through to the string snippet.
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
                templateContentForType = intTemplateContent;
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
            // "CustomerDto" gives "CustomerAddEditPage.tsx", the same name the route configuration
            // imports.
            return ClassName + "AddEditPage.tsx";
        }
    }
}
