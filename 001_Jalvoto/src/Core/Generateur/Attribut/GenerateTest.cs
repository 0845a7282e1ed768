/*
 * Class marker, usable once per class and not inherited, that records a cloisonnement setting.
 */
using Jalvoto.Core6.Generateur.Enum;
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                 Inherited = false, AllowMultiple = false)]
    public class GenerateTest : Attribute
    {
        public ECloisonnement Cloisonnement { get; }
        /// <summary>
        /// No default here, so every use must name an ECloisonnement value.
        /// </summary>
        public GenerateTest(ECloisonnement eCloisonnement)
        {
            this.Cloisonnement = eCloisonnement;
        }
    }
}
