/*
 * Drives a Visual Studio item template. RunStarted shows UserInputForm modally and copies the text
 * and names it produced into the template's replacement tokens. ShouldAddProjectItem then decides
 * file by file from the form's AddItem and checkbox flags. RunStarted must run first because it
 * creates the form that both methods use.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;

namespace DtoWizardV2
{

    public class WizardImplementation : IWizard
    {
            private UserInputForm inputForm;

            public void BeforeOpeningFile(ProjectItem projectItem)
            {
                // Code à exécuter avant d'ouvrir un fichier
            }

            public void ProjectFinishedGenerating(Project project)
            {
                // Code à exécuter après la création du projet
            }

            public void ProjectItemFinishedGenerating(ProjectItem projectItem)
            {
                // Code à exécuter après la création de chaque élément de projet
            }

      
            public void RunFinished()
            {
                // Code à exécuter après la fin de l'assistant
            }

            public void RunStarted(
        object automationObject,
        Dictionary<string, string> replacementsDictionary,
        WizardRunKind runKind,
        object[] customParams)
            {
                // Example: root namespace "A.B.Dto" gives "A.B.Dal.Models". Every ".Dto" in the
                // namespace is replaced.
                var monNameSpace = replacementsDictionary["$rootnamespace$"].Replace(".Dto", ".Dal.Models");
                var monDossierSolution = replacementsDictionary["$solutiondirectory$"];
                var FileName = replacementsDictionary["$rootname$"];
                // The form's constructor queries the database outside the try block, so a failure
                // there propagates out of RunStarted.
                inputForm = new UserInputForm(monDossierSolution, FileName);
                var partsOfNameSpace = replacementsDictionary["$rootnamespace$"].Split('.');
                // The first three segments, or all of them when the root namespace has fewer.
                var parentNameSpace = string.Join(".", partsOfNameSpace, 0, Math.Min(3, partsOfNameSpace.Length));
                try
                {
                    // ShowDialog blocks until the form closes. After Annuler, FileName stays null
                    // and AddItem is false.
                    inputForm.ShowDialog();
                    // Add custom parameters.
                    replacementsDictionary.Add("$GetSet$", inputForm.GetSet);
                    replacementsDictionary.Add("$GetSetList$", inputForm.GetSetList);
                    replacementsDictionary.Add("$GetSetSelectList$", inputForm.GetSetSelectList);

                    replacementsDictionary.Add("$Table$", inputForm.TableName);
                    replacementsDictionary.Add("$Colonne$", inputForm.ColumeBounds);
                    replacementsDictionary.Add("$FileName$", inputForm.FileName);
                    if(inputForm.FileName != null)
                    {
                        // Example: "OrderDto" gives "OrderListDto" and "OrderBaseDto". With a null
                        // FileName, these two tokens are left out.
                        replacementsDictionary.Add("$FileNameList$", inputForm.FileName.Replace("Dto", "ListDto"));
                        replacementsDictionary.Add("$FileNameBase$", inputForm.FileName.Replace("Dto", "BaseDto"));
                    }
                replacementsDictionary.Add("$ClassName$", inputForm.ClassName);
                    replacementsDictionary.Add("$DalNameSpace$", monNameSpace);
                    replacementsDictionary.Add("$parentnamespace$", parentNameSpace);
                }
                catch (Exception ex)
                {
                    // Dictionary.Add throws on a key already present, so an error here skips the
                    // remaining Add calls and is only shown.
                    MessageBox.Show(ex.ToString());
                }
            }

            public bool ShouldAddProjectItem(string filePath)
            {
                // The whole lowercased path is compared. classlist.cs and every file other than
                // classbase.cs follow the Dto/ListDto checkbox, and classbase.cs follows the
                // BaseDto checkbox.
                if(filePath.ToLower().Equals("classlist.cs"))
                {
                    return inputForm.AddItem == true && inputForm.AddFicheAndListe == true;
                }
                else if (filePath.ToLower().Equals("classbase.cs"))
                {
                    return inputForm.AddItem == true && inputForm.AddSelectList == true;
                }
                return inputForm.AddItem == true && inputForm.AddFicheAndListe == true;
            }
    }
}
