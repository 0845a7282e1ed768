/*
 * Marks classes or properties, at most once each, not inherited.
 */
using System;

namespace Jalvoto.Core6.Generateur.Attribut
{
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property,
                       Inherited = false, AllowMultiple = false)]
    public class TypeScriptDto : Attribute
    {
        /// <summary>
        /// Set through a named argument; null unless given in the attribute usage.
        /// </summary>
        public string PropertyType { get; set; }
    }
}
