/*
 * Describes a generator that renders a template to text and names the file for its output.
 */
using System;

namespace Generateur.Class;

public interface ITemplateProcessor
{
    string TKey { get; set; }
    string TemplateFileName { get; }
    string OutputPath { get; set; }
    string ProcessTemplate();
    string GetFileName();
    string route { get; set; }
    Type type { get; set; }
}
