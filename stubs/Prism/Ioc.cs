// Stand-in for Prism's container abstractions (Prism.Ioc), written for this tool.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        bool IsRegistered(Type type);

        /// <summary>Registers the view under its type name, the name that navigation asks for.</summary>
        void RegisterForNavigation<TView>();

        /// <summary>Registers the dialog view under the given name, else under its type name.</summary>
        void RegisterDialog<TView>(string name = null);
    }

    public interface IContainerProvider
    {
    }
}
