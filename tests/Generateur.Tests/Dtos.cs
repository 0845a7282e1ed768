/*
 * Declares sample DTOs for the generator tests: the Vente types carry attributes that request
 * controllers, services, tests, pages and routes, while the Erreur types hold one class without an
 * Id and one with a plain int Id.
 */
using System.ComponentModel.DataAnnotations;
using Jalvoto.Core.Generateur.Attribut;
using Jalvoto.Core6.Generateur.Enum;

namespace Essai.Boutique.Dto.Vente
{
    [GenerateController, GenerateService, GenerateTest(ECloisonnement.Strict), GenerateListe, GenerateFiche]
    [GenerateRouteEnum, GenerateRouteConfig]
    public class CommandeDto
    {
        /// <summary>
        /// The nullable int Id becomes a plain Int32 key in the generated controller and service.
        /// </summary>
        public int? Id { get; set; }
        /// <summary>
        /// The Display name becomes the column header and field label of the generated pages.
        /// </summary>
        [Display(Name = "Référence")]
        public string Reference { get; set; }
        public DateTime DateCommande { get; set; }
        public int Quantite { get; set; }
    }

    [GenerateTest(ECloisonnement.Aucun), GenerateRouteEnum]
    public class LigneCommandeDto
    {
        public long? Id { get; set; }
    }
}

namespace Essai.Boutique.Dto.Erreur
{
    [GenerateTest(ECloisonnement.Aucun)]
    public class SansIdDto
    {
        public string Nom { get; set; }
    }

    [GenerateController]
    public class AvecIdDto
    {
        public int Id { get; set; }
    }
}
