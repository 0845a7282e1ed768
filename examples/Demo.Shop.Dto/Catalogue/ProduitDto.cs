/*
 * Sample dto with more generator attributes than CategorieDto, GenerateFiche and
 * GenerateRouteConfig among them, the Strict test option, a plain int Id and a Display name on
 * Libelle.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Jalvoto.Core.Generateur.Attribut;
using Jalvoto.Core6.Generateur.Enum;

namespace Demo.Shop.Dto.Catalogue
{
    [GenerateController]
    [GenerateService]
    [GenerateTest(ECloisonnement.Strict)]
    [GenerateListe]
    [GenerateFiche]
    [GenerateRouteEnum]
    [GenerateRouteConfig]
    public class ProduitDto
    {
        public int Id { get; set; }
        [Display(Name = "Libellé")]
        public string Libelle { get; set; }
        public int Quantite { get; set; }
        public DateTime DateCreation { get; set; }
    }
}
