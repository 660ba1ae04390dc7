// Stand-in for Prism 4 (Microsoft.Practices.Prism.Modularity): only the members GlukoChek calls.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public class ModuleCatalog
    {
        private readonly List<Type> modules = new List<Type>();

        public IEnumerable<Type> Modules
        {
            get { return modules; }
        }

        /// <summary>
        /// Stores only the type, where Prism's catalog keeps ModuleInfo entries.
        /// </summary>
        public ModuleCatalog AddModule(Type moduleType)
        {
            modules.Add(moduleType);
            return this;
        }
    }
}
