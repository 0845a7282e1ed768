/*
 * Edits an existing route configuration file in place. For each type it inserts three route
 * entries (list, create, edit) before the file's last "];" line, then puts two import lines at the
 * top. The file is read and rewritten separately by each of the two steps for every type, so each
 * step sees what earlier steps wrote. Presence checks compare whole lines exactly, including
 * leading spaces.
 */
namespace Generateur.Class
{
    public class RouteConfigTemplateProcessor
    {
        /// <summary>
        /// Types are handled in the given order; File.ReadAllLines throws if filePath does not
        /// exist, which Program's outer handler reports.
        /// </summary>
        public static void AddRouteLines(string filePath, Type[] typesToAdd)
        {
            foreach (var type in typesToAdd)
            {
                var ClassName = type.Name.Replace("Dto", "");
                // For a type in namespace "App.Dto.SalesOrder" this is "SalesOrder", used both as
                // enum prefix SALESORDER and as the component folder in the imports.
                var lastNamespaceSegment = Functions.GetLastNamespaceSegment(type);
                // Doubled braces in the interpolated strings emit literal braces. The enum names
                // built here, e.g. RouteEnum.SALESORDER_CUSTOMER_ADD, match those
                // RouteEnumTemplateProcessor writes, since there the kebab form with hyphens
                // removed, uppercased, equals the segment uppercased.
                var codeToAdd = new[]
                {
                $"  {{",
                $"    label: 'RouteName.{ClassName}',",
                $"    icon: 'uil',",
                $"    routeUrl: RouteEnum.{lastNamespaceSegment.ToUpper()}_{ClassName.ToUpper()},",
                $"    pageComponent: {ClassName}ListPage,",
                $"  }},",
                $"  {{",
                $"    label: 'RouteName.Create{ClassName}',",
                $"    icon: 'uil',",
                $"    routeUrl: RouteEnum.{lastNamespaceSegment.ToUpper()}_{ClassName.ToUpper()}_ADD,",
                $"    pageComponent: {ClassName}AddEditPage,",
                $"    parent: RouteEnum.{lastNamespaceSegment.ToUpper()}_{ClassName.ToUpper()},",
                $"  }},",
                $"  {{",
                $"    label: 'RouteName.Edit{ClassName}',",
                $"    icon: 'uil',",
                $"    routeUrl: RouteEnum.{lastNamespaceSegment.ToUpper()}_{ClassName.ToUpper()}_EDIT,",
                $"    pageComponent: {ClassName}AddEditPage,",
                $"    parent: RouteEnum.{lastNamespaceSegment.ToUpper()}_{ClassName.ToUpper()},",
                $"  }},",
                };

                // Route entries are written before the imports; each call rereads the file, so the
                // second sees the first's changes.
                AddCodeBlockToFile(filePath, codeToAdd);

                var codeToAddImport = new[]
                {
                $"import {{ {ClassName}ListPage }} from '../components/page/{lastNamespaceSegment}/{ClassName}ListPage';",
                $"import {{ {ClassName}AddEditPage }} from '../components/page/{lastNamespaceSegment}/{ClassName}AddEditPage';",
                };
                AddImportToFile(filePath, codeToAddImport);

            }

        }
        /// <summary>
        /// Does nothing if every import line is already present; otherwise only the missing lines,
        /// in block order, are put ahead of the existing content.
        /// </summary>
        private static void AddImportToFile(string filePath, string[] codeBlockToAdd)
        {
            var fileLines = File.ReadAllLines(filePath);

            // Check if code block already exists
            if (!codeBlockToAdd.All(line => fileLines.Contains(line)))
            {
                // Add the missing lines of the code block at the beginning of the file
                fileLines = codeBlockToAdd.Where(line => !fileLines.Contains(line)).Concat(fileLines).ToArray();

                File.WriteAllLines(filePath, fileLines);
                Console.WriteLine("Code block added successfully to " + filePath + ".");
            }
            else
            {
                Console.WriteLine("The code block is already present in the file.");
            }
        }
        /// <summary>
        /// Lines such as "  }," or "    icon: 'uil'," usually exist already, so the presence check
        /// in practice depends on the label and routeUrl lines; if any line is missing the whole
        /// block, not just the missing lines, is inserted.
        /// </summary>
        private static void AddCodeBlockToFile(string filePath, string[] codeBlockToAdd)
        {
            var fileLines = File.ReadAllLines(filePath);

            // Check if code block already exists
            if (!codeBlockToAdd.All(line => fileLines.Contains(line)))
            {
                // Find the index of the last "];" line in the file
                var lastIndex = Array.LastIndexOf(fileLines, "];");

                // Add code block before that line
                if (lastIndex != -1)
                {
                    fileLines = fileLines.Take(lastIndex)
                        .Concat(codeBlockToAdd)
                        .Concat(fileLines.Skip(lastIndex))
                        .ToArray();

                    File.WriteAllLines(filePath, fileLines);
                    Console.WriteLine("Code block added successfully to " + filePath + ".");
                }
                else
                {
                    // The file is left unchanged when no such line exists.
                    Console.WriteLine("No closing brace found in the file.");
                }
            }
            else
            {
                Console.WriteLine("The code block is already present in the file.");
            }
        }
    }
}
