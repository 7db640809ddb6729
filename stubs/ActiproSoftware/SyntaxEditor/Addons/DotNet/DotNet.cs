// Stand-in for Actipro SyntaxEditor 4's .NET add-on: the base of the .NET languages and the project resolver they read references from.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    public abstract class DotNetSyntaxLanguage : MergableSyntaxLanguage
    {
        protected DotNetSyntaxLanguage(string key) : base(key) { }
    }

    /// <summary>The assemblies and code snippet folders a .NET document refers to (its Document.LanguageData).</summary>
    public class DotNetProjectResolver : IDisposable
    {
        private readonly List<Assembly> externalReferences = new List<Assembly>();

        /// <summary>The folder of the reflection cache. This stand-in reads assemblies live and writes no cache.</summary>
        public string CachePath { get; set; }

        public IList<Assembly> ExternalReferences => externalReferences.AsReadOnly();

        public List<CodeSnippetFolder> CodeSnippetFolders { get; } = new List<CodeSnippetFolder>();

        public void AddAllAssembliesInAppDomainAsExternalReferences()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                AddExternalReference(assembly);
        }

        public void AddExternalReference(Assembly assembly)
        {
            if (assembly != null && !externalReferences.Contains(assembly))
                externalReferences.Add(assembly);
        }

        /// <summary>Removes stale cache files; as this stand-in writes none, there is nothing to remove (also after Dispose).</summary>
        public void PruneCache() { }

        public void Dispose()
        {
            externalReferences.Clear();
            CodeSnippetFolders.Clear();
        }
    }
}
