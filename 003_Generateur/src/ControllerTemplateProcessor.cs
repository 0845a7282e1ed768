/*
 * Produces a C# controller source file by filling the project name, route segment, class name and
 * key type into ControllerTemplate.cs; the output file is named "<Class>Controller.cs".
 */
using Generateur.Class;

public class ControllerTemplateProcessor : ITemplateProcessor
{
    private readonly string templateContent;

    public string TKey { get; set; }
    public string OutputPath { get; set; }
    public string TemplateFileName => "ControllerTemplate.cs";
    public string route { get; set; }
    private string ClassName => type.Name.Replace("Dto", "");
    /// <summary>
    /// Segments after the first, up to "Dto": "App.Sales.Dto.Orders" gives "Sales".
    /// </summary>
    private string projectName
        => string.Join(".", type.Namespace.Split(".").Skip(1).TakeWhile(s => s != "Dto"));


    public Type type { get; set; }
    public ControllerTemplateProcessor(string templateFolderPath, string outputPath, string route, Type type)
    {
        templateContent = Functions.ReadTemplateFile(templateFolderPath, TemplateFileName);
        this.type = type;
        OutputPath = outputPath;
        this.route = route;
        TKey = Functions.GetKeyTypeName(type);
    }

    public string ProcessTemplate()
    {
        // Placeholder names are case-sensitive and must match the template exactly, e.g.
        // {{routeName}} in lower camel case.
        return templateContent
            .Replace("{{projectName}}", projectName)
            .Replace("{{routeName}}", route)
            .Replace("{{ClassName}}", ClassName)
            .Replace("{{TKey}}", TKey);
    }

    public string GetFileName()
    {
        return ClassName + "Controller.cs";
    }
}
