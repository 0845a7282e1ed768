/*
 * Class-only marker without data, allowed once per class and not inherited.
 */
using System;

namespace Jalvoto.Core.Generateur.Attribut
{
    [AttributeUsage(System.AttributeTargets.Class,
                       Inherited = false, AllowMultiple = false)]
    public class GenerateController : Attribute
    {
    }
}
