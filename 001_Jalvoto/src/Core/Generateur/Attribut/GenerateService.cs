/*
 * Data-free class marker, applied at most once, not inherited by subclasses.
 */
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                   Inherited = false, AllowMultiple = false)]
    public class GenerateService : Attribute
    {
    }
}
