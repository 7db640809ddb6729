// Stand-in for Actipro SyntaxEditor 4: the IntelliPrompt host and its popup window (plain stand-in: popups show markup as plain text, no owner drawing).
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    [Flags]
    public enum IntelliPromptTypeMemberFlags
    {
        AllMemberTypes = 0x1F, AllAccessTypes = 0x300, Static = 0x2000
    }

    [Flags]
    public enum IntelliPromptNamespaceAndTypeFlags
    {
        NamespacesAndTypes = 0x3, Public = 0x10
    }

    public enum CodeSnippetTypes
    {
        Expansion
    }

    public class IntelliPrompt
    {
        internal IntelliPrompt(SyntaxEditor editor)
        {
            MemberList = new IntelliPromptMemberList(editor);
            ParameterInfo = new IntelliPromptParameterInfo(editor);
            QuickInfo = new IntelliPromptQuickInfo(editor);
            SmartTag = new IntelliPromptSmartTag(editor);
            CodeSnippets = new IntelliPromptCodeSnippets(editor);
        }

        /// <summary>Escapes &amp;, &lt; and &gt; so that the text shows as it is inside markup.</summary>
        public static string EscapeMarkupText(string text)
        {
            return text?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>The text of markup with its tags removed (an image with the space after it), &lt;br/&gt; as a line break, entities decoded, trimmed.</summary>
        internal static string MarkupToPlainText(string markup)
        {
            if (string.IsNullOrEmpty(markup))
                return string.Empty;
            string text = Regex.Replace(markup, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<img[^>]*>\s?", string.Empty, RegexOptions.IgnoreCase);
            return WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", string.Empty)).Trim();
        }

        public IntelliPromptMemberList MemberList { get; }

        public IntelliPromptParameterInfo ParameterInfo { get; }

        public IntelliPromptQuickInfo QuickInfo { get; }

        public IntelliPromptSmartTag SmartTag { get; }

        public IntelliPromptCodeSnippets CodeSnippets { get; }

        /// <summary>Kept for the designer; the plain popups draw no shadow.</summary>
        public bool DropShadowEnabled { get; set; }

        /// <summary>Lets the open popups handle a key before the editor; true when the key was used.</summary>
        internal bool ProcessKey(Keys keyData)
        {
            return MemberList.ProcessKey(keyData) || ParameterInfo.ProcessKey(keyData) || QuickInfo.ProcessKey(keyData);
        }
    }

    /// <summary>A borderless window beside the editor that leaves the focus in the editor.</summary>
    internal class IntelliPromptPopup : Form
    {
        private const int MaxTextWidth = 500;
        private readonly SyntaxEditor editor;

        internal IntelliPromptPopup(SyntaxEditor editor)
        {
            this.editor = editor;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = SystemColors.ControlDark;
            Padding = new Padding(1);
            TextLabel = new Label { Dock = DockStyle.Fill, BackColor = SystemColors.Info, ForeColor = SystemColors.InfoText, Padding = new Padding(2) };
            Controls.Add(TextLabel);
            editor.Disposed += (sender, e) => Dispose();
        }

        internal Label TextLabel { get; }

        protected override bool ShowWithoutActivation => true;

        /// <summary>Sets the label's text and answers the size it needs (0 when there is no text).</summary>
        internal Size SetText(string text)
        {
            TextLabel.Text = text;
            if (text.Length == 0)
                return Size.Empty;
            Size size = TextRenderer.MeasureText(text, TextLabel.Font, new Size(MaxTextWidth, 0), TextFormatFlags.WordBreak);
            return new Size(size.Width + 8, size.Height + 6);
        }

        /// <summary>Shows the window at a screen point with a size, then gives the focus back to the editor.</summary>
        internal void ShowAt(Point location, Size size)
        {
            bool editorFocused = editor.ContainsFocus;
            Bounds = new Rectangle(location, new Size(size.Width + 2, size.Height + 2));
            if (!Visible)
            {
                Form owner = editor.FindForm();
                if (owner != null && Owner != owner)
                    Owner = owner;
                Show();
            }
            if (editorFocused)
                FocusEditor();
        }

        internal void FocusEditor()
        {
            if (editor.ContainsFocus)
                return;
            editor.FindForm()?.Activate();
            editor.Focus();
        }
    }
}
