/*
 * Class marker carrying no data; one use, not passed to subclasses.
 */
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(AttributeTargets.Class,
                   Inherited = false, AllowMultiple = false)]
    public class GenerateFiche : Attribute
    {
    }
}
