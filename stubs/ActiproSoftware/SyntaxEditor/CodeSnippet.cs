// Stand-in for Actipro SyntaxEditor 4: Visual Studio code snippets and the folders that hold them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace ActiproSoftware.SyntaxEditor
{
    public class CodeSnippet
    {
        public string Title { get; private set; }

        public string Shortcut { get; private set; }

        /// <summary>The code as inserted: each declared literal replaced by its default, $end$ and $selected$ removed.</summary>
        public string CodeText { get; private set; }

        /// <summary>The snippets of a Visual Studio .snippet file (none when it is no snippet file).</summary>
        public static CodeSnippet[] LoadFromXml(string path)
        {
            XDocument document;
            try
            {
                document = XDocument.Load(path);
            }
            catch (XmlException)
            {
                return new CodeSnippet[0];
            }
            return document.Descendants().Where(e => e.Name.LocalName == "CodeSnippet").Select(Read).ToArray();
        }

        private static CodeSnippet Read(XElement element)
        {
            Func<XElement, string, XElement> child = (parent, name) => parent?.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            XElement header = child(element, "Header");
            XElement snippet = child(element, "Snippet");
            var defaults = new Dictionary<string, string>();
            foreach (XElement declaration in child(snippet, "Declarations")?.Elements() ?? Enumerable.Empty<XElement>())
            {
                string id = child(declaration, "ID")?.Value;
                if (id != null)
                    defaults[id] = child(declaration, "Default")?.Value ?? id;
            }
            string code = child(snippet, "Code")?.Value ?? string.Empty;
            code = Regex.Replace(code, @"\$(\w*)\$", m =>
            {
                string value;
                return m.Groups[1].Value.Length == 0 ? "$" : defaults.TryGetValue(m.Groups[1].Value, out value) ? value : string.Empty;
            });
            return new CodeSnippet
            {
                Title = child(header, "Title")?.Value,
                Shortcut = child(header, "Shortcut")?.Value,
                CodeText = code
            };
        }

        public override string ToString() => Title;
    }

    /// <summary>A named folder of .snippet files.</summary>
    public class CodeSnippetFolder
    {
        public CodeSnippetFolder(string name, string path)
        {
            Name = name;
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path, "*.snippet"))
                    CodeSnippets.AddRange(CodeSnippet.LoadFromXml(file));
            }
        }

        public string Name { get; }

        public List<CodeSnippet> CodeSnippets { get; } = new List<CodeSnippet>();

        public override string ToString() => Name;
    }
}
