/*
 * Class marker, usable once per class and not inherited, that records an edition type.
 */
using Jalvoto.Core6.Generateur.Enum;
using System;


namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                   Inherited = false, AllowMultiple = false)]
    public class GenerateListe : Attribute
    {
        public EEditionType Type { get; }
        /// <summary>
        /// Omitting the argument gives EEditionType.Fiche.
        /// </summary>
        public GenerateListe(EEditionType type = EEditionType.Fiche)
        {
            this.Type = type;
        }
    }
}
