/*
 * Defines an assembly-level attribute, repeatable, that takes one namespace string.
 */
using System;

namespace bravatia.cppcli.attributes.c
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : Attribute
    {
        /// <summary>
        /// The string is kept only in the attribute metadata, not stored.
        /// </summary>
        public CppInlineNamespaceAttribute(string myNamespace) { }
    }
}
