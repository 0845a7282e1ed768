/*
 * Class-only marker with no data, single use, not inherited.
 */
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                 Inherited = false, AllowMultiple = false)]
    public class GenerateRouteEnum : Attribute
    {
    }
}
