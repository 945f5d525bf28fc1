// Stand-in for Prism's modules (Prism.Modularity), written for this tool.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Prism.Ioc;

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    public interface IModuleCatalog
    {
        /// <summary>The module types, those added by hand first.</summary>
        IEnumerable<Type> Modules { get; }

        IModuleCatalog AddModule(Type moduleType);
    }

    /// <summary>
    /// Takes every IModule type from the DLLs in ModulePath, after the modules added by hand.
    /// </summary>
    public class DirectoryModuleCatalog : IModuleCatalog
    {
        private readonly List<Type> _addedModules = new List<Type>();

        public string ModulePath { get; set; }

        public IEnumerable<Type> Modules => _addedModules.Concat(
            Directory.GetFiles(ModulePath, "*.dll").OrderBy(file => file)
                .Select(Assembly.LoadFrom)
                .SelectMany(assembly => assembly.GetExportedTypes())
                .Where(type => type.IsClass && !type.IsAbstract && typeof(IModule).IsAssignableFrom(type)));

        public IModuleCatalog AddModule(Type moduleType)
        {
            _addedModules.Add(moduleType);
            return this;
        }
    }
}
