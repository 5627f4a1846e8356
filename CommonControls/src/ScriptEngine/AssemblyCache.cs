using System.Collections.Generic;
using System.Reflection;

namespace CommonControls.ScriptEngine
{
    /// <summary>
    /// Keeps the assemblies compiled by ExpressionEngine, keyed by their source code, so the same
    /// code is compiled only once.
    /// </summary>
    public static class AssemblyCache
    {
        private static readonly Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();

        public static bool ContainsKey(string key)
        {
            lock (assemblies)
            {
                return assemblies.ContainsKey(key);
            }
        }

        public static Assembly GetAssembly(string key)
        {
            lock (assemblies)
            {
                return assemblies[key];
            }
        }

        public static void Add(Assembly assembly, string key)
        {
            lock (assemblies)
            {
                assemblies[key] = assembly;
            }
        }
    }
}
