// Stand-in for Actipro SyntaxEditor 4's XML add-on: it holds its states and styles; this stand-in lexes it as one token.
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace ActiproSoftware.SyntaxEditor.Addons.Xml
{
    public class XmlSyntaxLanguage : DynamicSyntaxLanguage
    {
        public XmlSyntaxLanguage() : base("XML") { }
    }

    /// <summary>The schemas an XML document is checked against (its Document.LanguageData).</summary>
    public class XmlSchemaResolver
    {
    }
}
