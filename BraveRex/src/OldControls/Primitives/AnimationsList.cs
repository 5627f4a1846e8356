using System;
using System.Collections.Generic;

namespace BraveRex.OldControls.Primitives
{
    /// <summary>
    /// The element types whose drawings animate when they are edited; a type registers itself once
    /// from its static constructor (VisualLayer).
    /// </summary>
    public static class AnimationsList
    {
        private static readonly HashSet<Type> registeredTypes = new HashSet<Type>();

        public static void RegisterForAnimations(Type type)
        {
            registeredTypes.Add(type);
        }
    }
}
