// Part of the stand-in for the integration server and the Studio: loads a plug-in assembly and
// composes its MEF exports, as the hosts do.
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Reflection;

namespace TorriMex.Host
{
    public static class PluginLoader
    {
        /// <summary>
        /// The export of T whose class is named className. Only the types that load are catalogued:
        /// under Mono an assembly holding WPF types can't load those.
        /// </summary>
        public static T Load<T>(string assemblyPath, string className)
        {
            Assembly assembly = Assembly.LoadFrom(assemblyPath);
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            CompositionContainer container = new CompositionContainer(new TypeCatalog(types));
            T export = container.GetExportedValues<T>().FirstOrDefault(e => e.GetType().Name == className || e.GetType().FullName == className);
            if (export == null)
            {
                throw new ArgumentException(assemblyPath + " exports no " + typeof(T).Name + " named " + className);
            }
            return export;
        }
    }
}
