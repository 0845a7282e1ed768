/*
 * Runs the generator's entry point in-process against the sample DTOs and checks the files and
 * console messages it produces. Each test gets its own temporary folder. Arguments creates the
 * four output folders, seeds minimal RouteEnum.ts and routes.tsx files, and builds the
 * nine-argument array. Lancer invokes the generator and captures what it writes to the console,
 * and Generer combines both steps for the common case. Tests then read the generated files or the
 * captured text.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Generateur.Tests;

public class GenerateurTest
{
    /// <summary>
    /// Resolved once for the class by walking up from the test binaries folder.
    /// </summary>
    private static readonly string Templates = TrouverTemplates(AppContext.BaseDirectory);
    /// <summary>
    /// xUnit builds a new instance per test, so each test writes into a separate fresh folder.
    /// </summary>
    private readonly string dossier = Directory.CreateTempSubdirectory("generateur").FullName;

    private static string TrouverTemplates(string dossier)
    {
        var templates = Path.Combine(dossier, "003_Generateur", "Templates");
        // Climbs one parent directory per call until a 003_Generateur/Templates folder is found.
        return Directory.Exists(templates) ? templates : TrouverTemplates(Path.GetDirectoryName(dossier));
    }

    private string Chemin(params string[] parties) => Path.Combine(new[] { dossier }.Concat(parties).ToArray());

    private string[] Arguments(string espaceDeNoms, string templates = null)
    {
        // The generator reports a missing output folder and skips it, so all four are created up
        // front.
        foreach (var sortie in new[] { "controllers", "pages", "services", "tests" })
            Directory.CreateDirectory(Chemin(sortie));
        // The route files are seeded only once, so a second call in the same test keeps the routes
        // generated by the first run.
        if (!File.Exists(Chemin("RouteEnum.ts")))
        {
            File.WriteAllLines(Chemin("RouteEnum.ts"), new[] { "export enum RouteEnum {", "  HOME = '/',", "}" });
            File.WriteAllLines(Chemin("routes.tsx"), new[] { "export const routes = [", "];" });
        }
        // The order matters, and tests overwrite entries by index: 0 is the assembly holding the
        // DTOs (this test assembly), 1 templates, 2 namespace, 3 controllers, 4 pages, 5 services,
        // 6 tests, 7 RouteEnum.ts, 8 routes.tsx.
        return new[] { typeof(GenerateurTest).Assembly.Location, templates ?? Templates, espaceDeNoms,
            Chemin("controllers"), Chemin("pages"), Chemin("services"), Chemin("tests"), Chemin("RouteEnum.ts"), Chemin("routes.tsx") };
    }

    private static string Lancer(string[] args)
    {
        var console = Console.Out;
        var sortie = new StringWriter();
        Console.SetOut(sortie);
        // Calls the generator assembly's static Main through reflection; the finally block
        // restores the console even if it throws.
        try { typeof(ControllerTemplateProcessor).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
        finally { Console.SetOut(console); }
        return sortie.ToString();
    }

    private string Generer(string espaceDeNoms = "essai.boutique.dto.vente")
    {
        Lancer(Arguments(espaceDeNoms));
        return dossier;
    }

    [Fact]
    public void Controller_genere_depuis_son_template()
    {
        // Output goes to the last namespace segment's subfolder, named after the type without its
        // Dto suffix.
        var controller = File.ReadAllText(Path.Combine(Generer(), "controllers", "Vente", "CommandeController.cs"));

        Assert.Contains("namespace Boutique.Api.Controllers.Vente", controller);
        Assert.Contains("public class CommandeController", controller);
        Assert.Contains("Get(Int32 id)", controller);
    }

    [Fact]
    public void Service_genere_depuis_son_template()
    {
        var service = File.ReadAllText(Path.Combine(Generer(), "services", "Vente", "CommandeService.cs"));

        Assert.Contains("public class CommandeService", service);
        // The key type is the Id's non-nullable type, and the nullable Id is cast to it.
        Assert.Contains("Dictionary<Int32, CommandeDto>", service);
        Assert.Contains("_items[(Int32)dto.Id] = dto;", service);
        Assert.Contains("return (Int32)dto.Id;", service);
    }

    [Fact]
    public void Test_genere_avec_le_template_du_cloisonnement_et_la_cle_sans_nullable()
    {
        // Commande uses the Strict isolation mode and gets its dedicated test. LigneCommande uses
        // Aucun, and its long? Id shows up as default(Int64).
        Generer();

        Assert.Contains("Un_Commande_d_un_autre_client_reste_invisible", File.ReadAllText(Chemin("tests", "Vente", "CommandeTest.cs")));
        var ligne = File.ReadAllText(Chemin("tests", "Vente", "LigneCommandeTest.cs"));
        Assert.Contains("Save_puis_Get_rend_le_meme_LigneCommande", ligne);
        Assert.Contains("default(Int64)", ligne);
    }

    [Fact]
    public void Page_liste_une_colonne_par_propriete_sauf_Id()
    {
        var page = File.ReadAllText(Path.Combine(Generer(), "pages", "Vente", "CommandeListPage.tsx"));

        Assert.Contains("export const CommandeListPage", page);
        // Property names are camel-cased, the Display name replaces the header, and the DateTime
        // property gets type 'date'.
        Assert.Contains("{ field: 'reference', header: 'Référence' },", page);
        Assert.Contains("{ field: 'dateCommande', header: 'DateCommande', type: 'date' },", page);
        Assert.Contains("{ field: 'quantite', header: 'Quantite' },", page);
        Assert.DoesNotContain("'id'", page);
        // The list page links to the ADD route also written into RouteEnum.ts.
        Assert.Contains("RouteEnum.VENTE_COMMANDE_ADD", page);
    }

    [Fact]
    public void Page_fiche_un_champ_par_propriete_selon_son_type()
    {
        var page = File.ReadAllText(Path.Combine(Generer(), "pages", "Vente", "CommandeAddEditPage.tsx"));

        Assert.Contains("export const CommandeAddEditPage", page);
        Assert.Contains("<TextField name=\"reference\" label=\"Référence\" />", page);
        Assert.Contains("<DateField name=\"dateCommande\" label=\"DateCommande\" />", page);
        Assert.Contains("<NumberField name=\"quantite\" label=\"Quantite\" />", page);
        Assert.DoesNotContain("name=\"id\"", page);
    }

    [Fact]
    public void RouteEnum_trois_lignes_avant_la_derniere_accolade()
    {
        var lignes = File.ReadAllLines(Path.Combine(Generer(), "RouteEnum.ts"));

        // Each type with GenerateRouteEnum adds three entries before the last closing brace, in
        // declaration order. The path uses the lower-cased segment, and a camel-case name such as
        // LigneCommande becomes ligne-commande.
        Assert.Equal(new[]
        {
            "export enum RouteEnum {", "  HOME = '/',",
            "  VENTE_COMMANDE = '/vente/commande',",
            "  VENTE_COMMANDE_EDIT = '/vente/commande/edit/:id',",
            "  VENTE_COMMANDE_ADD = '/vente/commande/create/',",
            "  VENTE_LIGNECOMMANDE = '/vente/ligne-commande',",
            "  VENTE_LIGNECOMMANDE_EDIT = '/vente/ligne-commande/edit/:id',",
            "  VENTE_LIGNECOMMANDE_ADD = '/vente/ligne-commande/create/',",
            "}",
        }, lignes);
    }

    [Fact]
    public void RouteConfig_bloc_avant_la_fin_du_tableau_et_imports_en_tete()
    {
        var lignes = File.ReadAllLines(Path.Combine(Generer(), "routes.tsx"));

        // Imports are put above the existing content, which pushes the original first line to
        // index 2.
        Assert.Equal("import { CommandeListPage } from '../components/page/Vente/CommandeListPage';", lignes[0]);
        Assert.Equal("import { CommandeAddEditPage } from '../components/page/Vente/CommandeAddEditPage';", lignes[1]);
        Assert.Equal("export const routes = [", lignes[2]);
        Assert.Equal("    routeUrl: RouteEnum.VENTE_COMMANDE_ADD,", lignes[12]);
        // Only CommandeDto has GenerateRouteConfig, so only its list, edit and add page components
        // appear; LigneCommande gets none.
        Assert.Equal(3, lignes.Count(l => l.Contains("pageComponent: Commande")));
        Assert.Equal("];", lignes[^1]);
    }

    [Fact]
    public void Moins_de_neuf_arguments_ne_fait_rien()
    {
        var args = Arguments("essai.boutique.dto.vente");

        // With eight arguments the generator only prints a message: no .cs file is written, and
        // RouteEnum.ts keeps its three seeded lines.
        Assert.Contains("paramètres manquants", Lancer(args.Take(8).ToArray()));
        Assert.Empty(Directory.GetFiles(dossier, "*.cs", SearchOption.AllDirectories));
        Assert.Equal(3, File.ReadAllLines(Chemin("RouteEnum.ts")).Length);
    }

    [Fact]
    public void Ignore_saute_la_sortie_ou_le_fichier_de_routes()
    {
        var args = Arguments("essai.boutique.dto.vente");
        // The word ignore in an output or route-file slot skips that output, while the others are
        // still generated.
        args[3] = "ignore";
        args[7] = "ignore";

        Lancer(args);

        Assert.False(Directory.Exists(Chemin("controllers", "Vente")));
        Assert.True(File.Exists(Chemin("services", "Vente", "CommandeService.cs")));
        Assert.Equal(3, File.ReadAllLines(Chemin("RouteEnum.ts")).Length);
    }

    [Fact]
    public void Une_seconde_execution_ne_touche_ni_les_fichiers_ni_les_routes()
    {
        Generer();
        // The hand edit shows that the second run leaves an existing file untouched and only
        // reports it.
        File.WriteAllText(Chemin("controllers", "Vente", "CommandeController.cs"), "modifié à la main");
        var routeEnum = File.ReadAllText(Chemin("RouteEnum.ts"));
        var routes = File.ReadAllText(Chemin("routes.tsx"));

        var sortie = Lancer(Arguments("essai.boutique.dto.vente"));

        Assert.Contains("CommandeController.cs existe déjà", sortie);
        Assert.Equal("modifié à la main", File.ReadAllText(Chemin("controllers", "Vente", "CommandeController.cs")));
        // The route files stay byte-identical, so entries already present are not added again.
        Assert.Equal(routeEnum, File.ReadAllText(Chemin("RouteEnum.ts")));
        Assert.Equal(routes, File.ReadAllText(Chemin("routes.tsx")));
    }

    [Fact]
    public void Dossier_de_sortie_absent_signale_et_ignore()
    {
        var args = Arguments("essai.boutique.dto.vente");
        args[5] = Chemin("absent");

        var sortie = Lancer(args);

        Assert.Contains(Chemin("absent") + " n'existe pas. Ignoré.", sortie);
        // The missing folder is reported but not created, and generation into the other folders
        // goes on.
        Assert.False(Directory.Exists(Chemin("absent")));
        Assert.True(File.Exists(Chemin("controllers", "Vente", "CommandeController.cs")));
    }

    [Fact]
    public void Type_sans_Id_ou_template_absent_signale_et_le_type_suivant_continue()
    {
        var sortie = Lancer(Arguments("Essai.Boutique.Dto.Erreur"));

        // A type without an Id is reported and skipped, and AvecIdDto in the same namespace is
        // still generated.
        Assert.Contains("Impossible de traiter le type SansIdDto", sortie);
        Assert.True(File.Exists(Chemin("controllers", "Erreur", "AvecIdController.cs")));

        var templates = Directory.CreateTempSubdirectory("templates").FullName;
        // Copies every template except the service one, so that one template is missing while the
        // rest stay available.
        foreach (var fichier in Directory.GetFiles(Templates).Where(f => !f.EndsWith("ServiceTemplate.cs")))
            File.Copy(fichier, Path.Combine(templates, Path.GetFileName(fichier)));
        sortie = Lancer(Arguments("essai.boutique.dto.vente", templates));

        Assert.Contains("Le fichier de modèle 'ServiceTemplate.cs' spécifié n'a pas été trouvé.", sortie);
        // The missing template is reported, yet the other outputs, such as the tests, are still
        // written.
        Assert.True(File.Exists(Chemin("tests", "Vente", "LigneCommandeTest.cs")));
    }
}
