// Shows the Simple language add-on in a SyntaxEditor.
using System;
using System.Drawing;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Simple;

namespace SimpleLanguage
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // The semantic parser service is started before the document gets its language and
            // text, and is stopped only after Application.Run returns, which happens once the form
            // closes.
            SemanticParserService.Start();
            SimpleSyntaxLanguage language = new SimpleSyntaxLanguage();
            SyntaxEditor editor = new SyntaxEditor { Dock = DockStyle.Fill };
            // The language is assigned before Text, so the example text goes into a document that
            // already uses the Simple language.
            editor.Document.Language = language;
            editor.Document.Text = language.ExampleText;
            Form form = new Form { Text = "Simple language", ClientSize = new Size(800, 600) };
            form.Controls.Add(editor);
            Application.Run(form);
            SemanticParserService.Stop();
        }
    }
}
