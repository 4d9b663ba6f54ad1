/*
 * Declares an empty internal attribute that carries no data or behavior.
 */
using System;

namespace MoreMountains.CorgiEngine
{
    internal class SerializeAttribute : Attribute
    {
    }
}
