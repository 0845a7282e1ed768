/*
 * Empty class marker, single use per class, not inherited by derived classes.
 */
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                  Inherited = false, AllowMultiple = false)]
    public class GenerateEDM : Attribute
    {
    }
}
