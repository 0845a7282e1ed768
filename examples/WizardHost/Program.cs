/*
 * Plays the part of Visual Studio for the item template from the command line. Main fills the
 * replacement dictionary from the arguments and lets RunStarted show the dialog and add the keys
 * the templates use. For each ProjectItem of DtoWizardV2.vstemplate that ShouldAddProjectItem
 * keeps, Main writes the template to the output folder, with every key replaced in both its target
 * name and its content. The file choice rests on the answers given during RunStarted, so that call
 * must come first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DtoWizardV2;
using Microsoft.VisualStudio.TemplateWizard;

namespace WizardHost
{
    /// <summary>
    /// Fait la part de Visual Studio pour le modèle d'élément : remplit les remplacements, lance
    /// l'assistant et écrit les fichiers qu'il garde.
    /// Arguments : dossier de la solution, espace de noms, nom de l'élément, dossier de sortie.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The wizard shows a Windows Forms dialog, which needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("WizardHost <dossier solution> <espace de noms> <nom> <dossier de sortie>");
                return;
            }
            var remplacements = new Dictionary<string, string>
            {
                ["$rootnamespace$"] = args[1],
                ["$solutiondirectory$"] = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar,
                ["$rootname$"] = args[2],
            };
            var wizard = new WizardImplementation();
            wizard.RunStarted(null, remplacements, WizardRunKind.AsNewItem, null);

            // Templates are read from the ItemTemplate folder beside the executable, not from the
            // current directory.
            var modele = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ItemTemplate");
            var vstemplate = XDocument.Load(Path.Combine(modele, "DtoWizardV2.vstemplate"));
            Directory.CreateDirectory(args[3]);
            // Matching on LocalName finds the items whatever XML namespace the vstemplate
            // declares.
            foreach (var item in vstemplate.Descendants().Where(e => e.Name.LocalName == "ProjectItem"))
            {
                if (!wizard.ShouldAddProjectItem(item.Value))
                {
                    continue;
                }
                var fichier = Path.Combine(args[3], Remplacer(item.Attribute("TargetFileName").Value, remplacements));
                File.WriteAllText(fichier, Remplacer(File.ReadAllText(Path.Combine(modele, item.Value)), remplacements));
                Console.WriteLine("Fichier " + fichier + " ajouté.");
            }
            wizard.RunFinished();
        }

        private static string Remplacer(string texte, Dictionary<string, string> remplacements)
        {
            // Each key is replaced in turn over the whole text, and a null value gives an empty
            // string. Text brought in by one value can still be changed by a key applied after it.
            return remplacements.Aggregate(texte, (t, r) => t.Replace(r.Key, r.Value ?? ""));
        }
    }
}
