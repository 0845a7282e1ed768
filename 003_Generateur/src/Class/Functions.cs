namespace Generateur.Class
{
    public static class Functions
    {

        public static string ReadTemplateFile(string folderPath, string fileName)
        {
            var filePath = Path.Combine(folderPath, fileName);
            if (File.Exists(filePath))
            {
                return File.ReadAllText(filePath);
            }
            else
            {
                throw new FileNotFoundException($"Le fichier de modèle '{fileName}' spécifié n'a pas été trouvé.", filePath);
            }
        }

        /// <summary>
        /// Type name of the "Id" property, a nullable key giving its underlying type (int? gives
        /// "Int32"); null when there is no "Id" property, and "{{TKey}}" then comes out empty.
        /// </summary>
        public static string GetKeyTypeName(Type type)
        {
            return type.GetProperties().Where(p => p.Name == "Id").Select(p => Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType).FirstOrDefault()?.Name;
        }

        public static string GetLastNamespaceSegment(Type type)
        {
            string fullNamespace = type.Namespace;
            if (fullNamespace != null)
            {
                string[] segments = fullNamespace.Split('.');
                // Split never returns an empty array, so LastOrDefault is never null here; a
                // trailing dot gives "".
                string lastSegment = segments.LastOrDefault();
                return string.IsNullOrEmpty(lastSegment) ? "" : lastSegment;
            }
            // Types in the global namespace get "", so their files go straight into the output
            // root.
            return "";
        }
    }
}
