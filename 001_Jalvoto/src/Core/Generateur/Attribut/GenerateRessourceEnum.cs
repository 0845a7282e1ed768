/*
 * Data-free class marker, allowed once per class, not inherited by derived types.
 */
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                       Inherited = false, AllowMultiple = false)]
    public class GenerateRessourceEnum : Attribute
    {
    }
}
