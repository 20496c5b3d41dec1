// Registers every scene builder of the player: each class here with a static Register() that
// calls Host.RegisterScene for the scene names it builds.
using System;
using System.Reflection;

namespace Player.Scenes
{
    public static class Registry
    {
        public static void RegisterAll()
        {
            foreach (Type type in typeof(Registry).Assembly.GetTypes())
            {
                if (type.Namespace != typeof(Registry).Namespace || type == typeof(Registry))
                    continue;
                MethodInfo register = type.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
                if (register != null)
                    register.Invoke(null, null);
            }
        }
    }
}
