/*
 * Declares an attribute whose constructor takes one string and discards it.
 */
using System;
using System.Runtime.CompilerServices;

namespace IntelHex
{
    class AssemblyInfoAttribute : Attribute { public AssemblyInfoAttribute(string str) { } }
}
