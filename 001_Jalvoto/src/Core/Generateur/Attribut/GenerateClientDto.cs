/*
 * Empty class marker; one use per class, not passed to subclasses.
 */
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                       Inherited = false, AllowMultiple = false)]
    public class GenerateClientDto : Attribute
    {
    }
}
