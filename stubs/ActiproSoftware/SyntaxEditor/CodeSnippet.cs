// Stand-in for Actipro SyntaxEditor 4: Visual Studio code snippets and the folders that hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace ActiproSoftware.SyntaxEditor
{
    public class CodeSnippet
    {
        public string Title { get; private set; }

        /// <summary>The code: each declared literal replaced by its default; $end$ and $selected$ are left for Activate.</summary>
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
                string value, id = m.Groups[1].Value;
                return id.Length == 0 ? "$" : id == "end" || id == "selected" ? m.Value : defaults.TryGetValue(id, out value) ? value : string.Empty;
            });
            return new CodeSnippet
            {
                Title = child(header, "Title")?.Value,
                CodeText = code
            };
        }

        public override string ToString() => Title;
    }

    /// <summary>A named folder of .snippet files (the plain stand-in reads none: no caller lists its snippets).</summary>
    public class CodeSnippetFolder
    {
        public CodeSnippetFolder(string name, string path)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
