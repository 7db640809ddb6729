// Stand-in for Actipro SyntaxEditor 4's .NET add-on: the base of the .NET languages and their project resolver.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom
{
    public abstract class DotNetSyntaxLanguage : MergableSyntaxLanguage
    {
        protected DotNetSyntaxLanguage(string key) : base(key) { }
    }

    /// <summary>The code snippet folders a .NET document refers to (its Document.LanguageData).</summary>
    public class DotNetProjectResolver : IDisposable
    {
        /// <summary>The folder of the reflection cache. This stand-in reads no assemblies and writes no cache.</summary>
        public string CachePath { get; set; }

        public List<CodeSnippetFolder> CodeSnippetFolders { get; } = new List<CodeSnippetFolder>();

        /// <summary>Keeps no references: the C# language offers no IntelliPrompt that would read them.</summary>
        public void AddAllAssembliesInAppDomainAsExternalReferences() { }

        /// <summary>Keeps no reference, as <see cref="AddAllAssembliesInAppDomainAsExternalReferences"/>.</summary>
        public void AddExternalReference(Assembly assembly) { }

        /// <summary>Removes stale cache files; as this stand-in writes none, there is nothing to remove (also after Dispose).</summary>
        public void PruneCache() { }

        public void Dispose() => CodeSnippetFolders.Clear();
    }
}
