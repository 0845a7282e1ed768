/*
 * Sample dto carrying the generator's marker attributes, with a nullable Id and the Aucun test
 * option.
 */
using Jalvoto.Core.Generateur.Attribut;
using Jalvoto.Core6.Generateur.Enum;

namespace Demo.Shop.Dto.Catalogue
{
    [GenerateController]
    [GenerateService]
    [GenerateTest(ECloisonnement.Aucun)]
    [GenerateListe]
    [GenerateRouteEnum]
    public class CategorieDto
    {
        public int? Id { get; set; }
        public string Nom { get; set; }
    }
}
