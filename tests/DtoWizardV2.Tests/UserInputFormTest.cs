/*
 * Drives the wizard's UserInputForm against the SQL server that the ServeurSql fixture starts.
 * Lancer calls RunStarted as Visual Studio would. A Windows Forms timer, ticking in the message
 * loop of the dialog RunStarted shows, finds the visible form, plays the user's actions and closes
 * it. The tests then check the replacement dictionary and ShouldAddProjectItem. Controls are
 * reached by their designer names, and Cliquer raises Click on controls that lack PerformClick.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.TemplateWizard;
using Xunit;

namespace DtoWizardV2.Tests
{
    public class UserInputFormTest : IClassFixture<ServeurSql>
    {
        /// <summary>
        /// xUnit builds one ServeurSql for all tests of this class, so they share one server and
        /// one solution folder.
        /// </summary>
        private readonly ServeurSql serveur;

        public UserInputFormTest(ServeurSql serveur)
        {
            this.serveur = serveur;
        }

        /// <summary>
        /// A wrong name makes the Controls lookup give null, and casting null succeeds, so the
        /// mistake shows only as a NullReferenceException where the control is used.
        /// </summary>
        private static T Controle<T>(Form form, string nom) where T : Control => (T)form.Controls[nom];

        /// <summary>
        /// The checked list boxes hold DataRowView items. Their COLUMN_NAME field gives the checked
        /// names in list order.
        /// </summary>
        private static string[] Coches(Form form, string liste) =>
            Controle<CheckedListBox>(form, liste).CheckedItems.Cast<DataRowView>().Select(r => (string)r["COLUMN_NAME"]).ToArray();

        /// <summary>
        /// OnClick is protected on Control, so it is called through reflection. This raises Click
        /// on a Label, which has no PerformClick.
        /// </summary>
        private static void Cliquer(Control controle) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controle, new object[] { EventArgs.Empty });

        /// <summary>Runs the wizard as Visual Studio does; the action plays the user in the open dialog.</summary>
        private (WizardImplementation, Dictionary<string, string>) Lancer(Action<UserInputForm> utilisateur, string espaceDeNoms = "Demo.Shop.Dto.Catalogue")
        {
            var remplacements = new Dictionary<string, string>
            {
                ["$rootnamespace$"] = espaceDeNoms,
                ["$solutiondirectory$"] = serveur.Solution,
                ["$rootname$"] = "Class.cs",
            };
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                // Only a visible form is taken, so the ticks keep waiting until the dialog is
                // actually shown.
                var form = Application.OpenForms.OfType<UserInputForm>().FirstOrDefault(f => f.Visible);
                if (form == null) { return; }
                // Stopping first makes the user's actions run once, even if they take longer than
                // one interval.
                timer.Stop();
                // Closing in finally ends the dialog, letting RunStarted return, even when an
                // assertion inside the action fails.
                try { utilisateur(form); }
                finally { form.Close(); }
            };
            timer.Start();
            var wizard = new WizardImplementation();
            // The timer is disposed even if RunStarted throws, so no tick outlives this run.
            try { wizard.RunStarted(null, remplacements, WizardRunKind.AsNewItem, null); }
            finally { timer.Dispose(); }
            return (wizard, remplacements);
        }

        [Fact]
        public void Le_dialogue_liste_les_tables_et_coche_les_colonnes_non_nullables()
        {
            // The form is built without being shown. Its constructor already loads the tables and
            // selects the first.
            using (var form = new UserInputForm(serveur.Solution, "Class.cs"))
            {
                var tables = Controle<ComboBox>(form, "cbTables").Items.Cast<DataRowView>().Select(r => (string)r["name"]);

                Assert.Equal(new[] { "Avis", "Categories", "Produits" }, tables);
                // The expected names show a trailing s removed from the table name: Avis gives
                // AviDto, and Produits gives ProduitDto.
                Assert.Equal("AviDto", Controle<TextBox>(form, "txtNomFichier").Text);
                // Only non-nullable columns start checked, in both the dto list and the select
                // list.
                Assert.Equal(new[] { "Id", "ProduitId" }, Coches(form, "clChamp"));
                Assert.Equal(new[] { "Id", "ProduitId" }, Coches(form, "clChampSelectList"));
            }
        }

        [Fact]
        public void Ajouter_ecrit_les_proprietes_cochees_de_chaque_liste()
        {
            var (wizard, r) = Lancer(form =>
            {
                // Index 2 is Produits in the table order checked above.
                Controle<ComboBox>(form, "cbTables").SelectedIndex = 2;
                Controle<Button>(form, "button1").PerformClick();
            });
            var nl = Environment.NewLine;

            // A sized string gets StringLength, a non-null column gets Required, and a date gets
            // DisplayFormat {0:d}. Each property gets a Display keyed FileName__Column, and Id
            // comes out as int? without Required.
            Assert.Equal(
                "[Display(Name=\"ProduitDto__Id\", ResourceType = typeof(Resources.Resources.Dto))]" + nl + "public int? Id{ get; set; }" + nl
                + "[StringLength(50)]" + nl + "[Required]" + nl + "[Display(Name=\"ProduitDto__Libelle\", ResourceType = typeof(Resources.Resources.Dto))]" + nl + "public string Libelle{ get; set; }" + nl
                + "[Required]" + nl + "[Display(Name=\"ProduitDto__Prix\", ResourceType = typeof(Resources.Resources.Dto))]" + nl + "public decimal Prix{ get; set; }" + nl
                + "[Required]" + nl + "[Display(Name=\"ProduitDto__EnStock\", ResourceType = typeof(Resources.Resources.Dto))]" + nl + "public bool EnStock{ get; set; }" + nl
                + "[Required]" + nl + "[DisplayFormat(ApplyFormatInEditMode = true, DataFormatString =\"{0:d}\")]" + nl + "[Display(Name=\"ProduitDto__DateCreation\", ResourceType = typeof(Resources.Resources.Dto))]" + nl + "public DateTime DateCreation{ get; set; }" + nl,
                r["$GetSet$"]);
            Assert.Contains("[Display(Name=\"ProduitListDto__Libelle\"", r["$GetSetList$"]);
            // Select-list properties keep StringLength and Required but get no Display attribute.
            Assert.StartsWith("public int? Id{ get; set; }" + nl + "[StringLength(50)]" + nl + "[Required]" + nl + "public string Libelle", r["$GetSetSelectList$"]);
            Assert.DoesNotContain("Display(", r["$GetSetSelectList$"]);
            Assert.Equal("Produits", r["$Table$"]);
            // From table Produits: class Produit, with files ProduitDto, ProduitListDto and
            // ProduitBaseDto.
            Assert.Equal(new[] { "ProduitDto", "ProduitListDto", "ProduitBaseDto", "Produit" }, new[] { r["$FileName$"], r["$FileNameList$"], r["$FileNameBase$"], r["$ClassName$"] });
            // With namespace Demo.Shop.Dto.Catalogue the DAL namespace becomes
            // Demo.Shop.Dal.Models.Catalogue and the parent becomes Demo.Shop.Dto. With Demo.Dto
            // below, they become Demo.Dal.Models and Demo.Dto.
            Assert.Equal("Demo.Shop.Dal.Models.Catalogue", r["$DalNameSpace$"]);
            Assert.Equal("Demo.Shop.Dto", r["$parentnamespace$"]);
            Assert.True(wizard.ShouldAddProjectItem("Class.cs") && wizard.ShouldAddProjectItem("ClassList.cs") && wizard.ShouldAddProjectItem("ClassBase.cs"));
        }

        [Fact]
        public void Chaque_type_SQL_courant_donne_son_type_CSharp_sans_toucher_aux_noms()
        {
            var (_, r) = Lancer(form =>
            {
                // Index 1 is Categories, and the namespace has no segment after Dto.
                Controle<ComboBox>(form, "cbTables").SelectedIndex = 1;
                Controle<Button>(form, "button1").PerformClick();
            }, "Demo.Dto");
            var nl = Environment.NewLine;

            // Column names pass unchanged into property names and Display keys.
            Assert.Contains("[Display(Name=\"CategorieDto__Contexte\", ResourceType = typeof(Resources.Resources.Dto))]" + nl + "public string Contexte{ get; set; }", r["$GetSet$"]);
            foreach (var propriete in new[] { "string Code", "short Niveau", "long NombreProduits", "DateTime DateDebut" })
            {
                Assert.Contains("public " + propriete + "{ get; set; }", r["$GetSet$"]);
            }
            Assert.Equal(new[] { "Demo.Dal.Models", "Demo.Dto" }, new[] { r["$DalNameSpace$"], r["$parentnamespace$"] });
        }

        [Fact]
        public void Les_entetes_decochent_toute_leur_liste()
        {
            var (_, r) = Lancer(form =>
            {
                // As the asserts show, label6, label9 and label10 head clChamp, clChampList and
                // clChampSelectList. A click on one unchecks only its own list.
                Cliquer(Controle<Label>(form, "label6"));
                Cliquer(Controle<Label>(form, "label9"));
                Assert.Empty(Coches(form, "clChamp"));
                Assert.Empty(Coches(form, "clChampList"));
                Assert.Equal(new[] { "Id", "ProduitId" }, Coches(form, "clChampSelectList"));
                Cliquer(Controle<Label>(form, "label10"));
                Assert.Empty(Coches(form, "clChampSelectList"));
                // A second click on the same header checks every column again, nullable ones
                // included. The string? Texte property then shows this.
                Cliquer(Controle<Label>(form, "label6"));
                Controle<Button>(form, "button1").PerformClick();
            });

            Assert.Contains("public string? Texte{ get; set; }", r["$GetSet$"]);
            // A list with nothing checked still sets its key, to an empty string.
            Assert.Equal("", r["$GetSetList$"]);
            Assert.Equal("", r["$GetSetSelectList$"]);
        }

        [Fact]
        public void Les_cases_a_cocher_et_Annuler_choisissent_les_fichiers_ajoutes()
        {
            var (sansBase, _) = Lancer(form =>
            {
                // Unchecking checkBox3 drops only ClassBase.cs. Unchecking checkBox1 below drops
                // Class.cs and ClassList.cs together.
                Controle<CheckBox>(form, "checkBox3").Checked = false;
                Controle<Button>(form, "button1").PerformClick();
            });
            Assert.True(sansBase.ShouldAddProjectItem("Class.cs") && sansBase.ShouldAddProjectItem("ClassList.cs"));
            Assert.False(sansBase.ShouldAddProjectItem("ClassBase.cs"));

            var (sansListe, _) = Lancer(form =>
            {
                Controle<CheckBox>(form, "checkBox1").Checked = false;
                Controle<Button>(form, "button1").PerformClick();
            });
            Assert.False(sansListe.ShouldAddProjectItem("Class.cs") || sansListe.ShouldAddProjectItem("ClassList.cs"));
            Assert.True(sansListe.ShouldAddProjectItem("ClassBase.cs"));

            // button2 cancels: no file is added and the name keys are never set.
            var (annule, r) = Lancer(form => Controle<Button>(form, "button2").PerformClick());
            Assert.False(annule.ShouldAddProjectItem("Class.cs") || annule.ShouldAddProjectItem("ClassBase.cs"));
            Assert.False(r.ContainsKey("$FileNameList$"));
        }

        [Fact]
        public void Une_requete_qui_echoue_remonte_son_erreur()
        {
            // A query on a table missing from the schema must come back as SqlException from both
            // methods, with or without a parameter.
            var db = new Connexion(serveur.ConnexionString);
            Assert.Throws<SqlException>(() => db.loadAll("select * from TableAbsente", ""));
            Assert.Throws<SqlException>(() => db.getDataSet("select * from TableAbsente where name = @n", new SqlParameter("@n", "x")));
        }
    }
}
