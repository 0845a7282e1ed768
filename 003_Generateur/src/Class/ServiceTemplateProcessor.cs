/*
 * Produces a C# service source file by filling four placeholders of ServiceTemplate.cs with the
 * project name, route segment, class name and key type of a DTO type; output is named
 * "<Class>Service.cs".
 */
namespace Generateur.Class
{
    internal class ServiceTemplateProcessor : ITemplateProcessor
    {
        private readonly string templateContent;

        public ServiceTemplateProcessor(string templateFolderPath, string outputPath, string route, Type type)
        {
            templateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateFileName);
            this.type = type;
            OutputPath = outputPath;
            this.route = route;
            TKey = Functions.GetKeyTypeName(type);
        }

        public string TKey { get; set; }
        public string TemplateFileName => "ServiceTemplate.cs";

        public string OutputPath { get; set; }
        public string route { get; set; }
        public Type type { get; set; }
        private string ClassName => type.Name.Replace("Dto", "");
        /// <summary>
        /// Drops the first namespace segment and stops before "Dto": "App.Sales.Api.Dto.Orders"
        /// gives "Sales.Api"; without a "Dto" segment, everything after the first segment is kept.
        /// </summary>
        private string projectName
            => string.Join(".", type.Namespace.Split(".").Skip(1).TakeWhile(s => s != "Dto"));


        public string GetFileName()
        {
            return ClassName + "Service.cs";
        }

        /// <summary>
        /// Placeholders are case-sensitive: this template uses {{projectName}} and {{routeName}},
        /// unlike the page templates' {{RouteName}}.
        /// </summary>
        public string ProcessTemplate()
        {
            return templateContent
                .Replace("{{projectName}}", projectName)
                .Replace("{{routeName}}", route)
                .Replace("{{ClassName}}", ClassName)
                .Replace("{{TKey}}", TKey);
        }
    }
}
