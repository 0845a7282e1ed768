/*
 * Produces a C# test source file from one of two templates, chosen by the Cloisonnement value on
 * the type's GenerateTest attribute, filling project, route, class and key-type placeholders. The
 * attribute is read before the template because TemplateFileName depends on it.
 */
using Jalvoto.Core6.Generateur.Enum;

namespace Generateur.Class
{
    internal class TestTemplateProcessor : ITemplateProcessor
    {
        private readonly string templateContent;
        private ECloisonnement Cloisonnement;
        public TestTemplateProcessor(string templateFolderPath, string outputPath, string route, Type type)
        {
            // Exact type comparison, so only the attribute class itself (not a subclass) sets
            // Cloisonnement; false excludes inherited attributes, and if several match the last
            // one wins.
            type.GetCustomAttributes(false).ToList().ForEach(a =>
            {
                if (a.GetType() == typeof(Jalvoto.Core.Generateur.Attribut.GenerateTest))
                {
                    var generateTest = (Jalvoto.Core.Generateur.Attribut.GenerateTest)a;
                    Cloisonnement = generateTest.Cloisonnement;

                }
            });
            // Must run after the attribute loop because TemplateFileName reads Cloisonnement.
            templateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateFileName);
            this.type = type;
            OutputPath = outputPath;
            this.route = route;
            var idType = type.GetProperties().FirstOrDefault(p => p.Name == "Id")?.PropertyType;
            // Unwraps Nullable so an int? key gives "Int32", the same name
            // Functions.GetKeyTypeName would give.
            if (idType.IsGenericType && idType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                Type underlyingType = Nullable.GetUnderlyingType(idType);
                TKey = underlyingType.Name;

            }
            else
            {
                TKey = idType.Name;
            }
        }

        public string TemplateFileName
        {
            get
            {
                // The enum's default value selects "TestTemplate.cs"; any other value selects
                // "TestCloisonnmentTemplate.cs".
                return Cloisonnement != default ? "TestCloisonnmentTemplate.cs" : "TestTemplate.cs";
            }
        }

        public string OutputPath { get; set; }
        public string route { get; set; }
        public Type type { get; set; }
        private string ClassName => type.Name.Replace("Dto", "");
        /// <summary>
        /// "App.Sales.Dto.Orders" gives "Sales": first segment dropped, stopping before "Dto".
        /// </summary>
        private string projectName
            => string.Join(".", type.Namespace.Split(".").Skip(1).TakeWhile(s => s != "Dto"));

        public string TKey { get; set; }

        public string GetFileName()
        {

            return ClassName + "Test.cs";
        }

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
