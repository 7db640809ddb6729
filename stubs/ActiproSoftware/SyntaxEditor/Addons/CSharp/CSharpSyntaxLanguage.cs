// Stand-in for Actipro SyntaxEditor 4's C# add-on: lexes and parses C# with Roslyn (syntax errors and an outline of namespaces, types and members).
// It offers no IntelliPrompt: a C# completion engine would outgrow all its callers.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ActiproSoftware.SyntaxEditor.Addons.CSharp.Dom;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Dom;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;
using static ActiproSoftware.SyntaxEditor.IntelliPromptMemberList;

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp
{
    /// <summary>C#: token keys are Roslyn's kind names (IdentifierToken, ClassKeyword, WhitespaceTrivia, …).</summary>
    public class CSharpSyntaxLanguage : DotNetSyntaxLanguage, ISemanticParserServiceProcessor
    {
        public CSharpSyntaxLanguage() : base("C#")
        {
            HighlightingStyles.Add(new HighlightingStyle("DefaultStyle", null, Color.Black, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("KeywordStyle", null, Color.Blue, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("CommentStyle", null, Color.Green, Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("StringStyle", null, Color.FromArgb(163, 21, 21), Color.Empty));
            HighlightingStyles.Add(new HighlightingStyle("NumberStyle", null, Color.Purple, Color.Empty));
            LexicalStates.Add(new DefaultLexicalState(0, "DefaultState"));
            DefaultLexicalState = LexicalStates["DefaultState"];
            DefaultLexicalState.DefaultHighlightingStyle = HighlightingStyles["DefaultStyle"];
            AutomaticOutliningBehavior = AutomaticOutliningBehavior.SemanticParseDataChange;
            ErrorDisplayEnabled = true;
            LineCommentDelimiter = "//";
        }

        #region Lexing

        internal override List<IToken> LexText(string text)
        {
            var tokens = new List<IToken>();
            foreach (SyntaxToken token in SyntaxFactory.ParseTokens(text))
            {
                foreach (SyntaxTrivia trivia in token.LeadingTrivia)
                    Add(tokens, trivia.FullSpan, trivia.Kind());
                Add(tokens, token.Span, token.Kind());
                foreach (SyntaxTrivia trivia in token.TrailingTrivia)
                    Add(tokens, trivia.FullSpan, trivia.Kind());
            }
            Add(tokens, new TextSpan(text.Length, 0), SyntaxKind.None);
            tokens.Add(CreateDocumentEndToken(text.Length, DefaultLexicalState));
            return tokens;
        }

        private void Add(List<IToken> tokens, TextSpan span, SyntaxKind kind)
        {
            int end = tokens.Count == 0 ? 0 : tokens[tokens.Count - 1].EndOffset;
            if (span.Start > end)
                tokens.Add(CreateInvalidToken(end, span.Start - end, DefaultLexicalState));
            if (span.Length > 0 && span.Start >= end)
                tokens.Add(CreateToken(span.Start, span.Length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(DefaultLexicalState, (int)kind)));
        }

        public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState) =>
            CreateToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, (int)SyntaxKind.EndOfFileToken));

        public override IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState) =>
            CreateToken(startOffset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, (int)SyntaxKind.BadToken));

        public override string GetTokenString(int tokenID) => ((SyntaxKind)tokenID).ToString();

        public override HighlightingStyle GetHighlightingStyle(IToken token)
        {
            var kind = (SyntaxKind)token.ID;
            string key = "DefaultStyle";
            switch (kind)
            {
                case SyntaxKind.SingleLineCommentTrivia:
                case SyntaxKind.MultiLineCommentTrivia:
                case SyntaxKind.SingleLineDocumentationCommentTrivia:
                case SyntaxKind.MultiLineDocumentationCommentTrivia:
                case SyntaxKind.DisabledTextTrivia:
                    key = "CommentStyle";
                    break;
                case SyntaxKind.StringLiteralToken:
                case SyntaxKind.CharacterLiteralToken:
                case SyntaxKind.InterpolatedStringToken:
                    key = "StringStyle";
                    break;
                case SyntaxKind.NumericLiteralToken:
                    key = "NumberStyle";
                    break;
                default:
                    if (SyntaxFacts.IsKeywordKind(kind) || SyntaxFacts.IsPreprocessorDirective(kind))
                        key = "KeywordStyle";
                    break;
            }
            return HighlightingStyles[key] ?? token.LexicalState?.DefaultHighlightingStyle;
        }

        #endregion

        #region Semantic parsing

        public override void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags) =>
            SemanticParserService.Parse(new SemanticParserServiceRequest(200, document, parseTextRange, flags, this, document));

        void ISemanticParserServiceProcessor.Process(SemanticParserServiceRequest request) =>
            request.SemanticParseData = MergableLexicalParserManager.PerformSemanticParse(this, request.TextBufferReader, request.Filename) as ISemanticParseData;

        /// <summary>Answers a <see cref="CSharpCompilationUnit"/>: Roslyn's syntax errors and the namespaces, types and members.</summary>
        protected override object PerformSemanticParse(MergableLexicalParserManager manager)
        {
            // Here the errors come from Roslyn, while Actipro's C# add-on parses with its own
            // parser, so messages and ranges can differ from those of the real language.
            SyntaxTree tree = CSharpSyntaxTree.ParseText(manager.Text);
            var root = (CompilationUnitSyntax)tree.GetRoot();
            var unit = new CSharpCompilationUnit(new TextRange(0, manager.Text.Length));
            foreach (Diagnostic diagnostic in tree.GetDiagnostics().Where(d => d.Severity == DiagnosticSeverity.Error))
            {
                TextSpan span = diagnostic.Location.SourceSpan;
                unit.SyntaxErrors.Add(new SyntaxError(new TextRange(span.Start, span.End), diagnostic.GetMessage()));
            }
            AddMembers(unit, root.Members);
            return unit;
        }

        public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
        {
            var unit = document.SemanticParseData as CSharpCompilationUnit;
            if (unit == null || SemanticParserService.HasPendingRequest(SemanticParserServiceRequest.GetParseHashKey(document, document)))
                return TextRange.Deleted;
            return new CollapsibleNodeOutliningParser().UpdateOutlining(document, parseTextRange, unit);
        }

        /// <summary>Adds a node for each namespace, type and member.</summary>
        private static void AddMembers(CSharpAstNode parent, IEnumerable<MemberDeclarationSyntax> members)
        {
            foreach (MemberDeclarationSyntax member in members)
            {
                var ns = member as NamespaceDeclarationSyntax;
                var type = member as TypeDeclarationSyntax;
                var enumeration = member as EnumDeclarationSyntax;
                var method = member as BaseMethodDeclarationSyntax;
                var property = member as BasePropertyDeclarationSyntax;
                var field = member as BaseFieldDeclarationSyntax;
                var @delegate = member as DelegateDeclarationSyntax;
                if (ns != null)
                    AddMembers(parent.Add(member, "namespace " + ns.Name, NamespaceImage, ns.Name.SpanStart, Block(ns.OpenBraceToken, ns.CloseBraceToken)), ns.Members);
                else if (type != null)
                {
                    int image = type is InterfaceDeclarationSyntax ? InterfaceImage : type is StructDeclarationSyntax ? StructImage : ClassImage;
                    CSharpAstNode node = parent.Add(member, type.Keyword.Text + " " + type.Identifier.Text + type.TypeParameterList, image, type.Identifier.SpanStart, Block(type.OpenBraceToken, type.CloseBraceToken));
                    AddMembers(node, type.Members);
                }
                else if (enumeration != null)
                {
                    CSharpAstNode node = parent.Add(member, "enum " + enumeration.Identifier.Text, EnumImage, enumeration.Identifier.SpanStart, Block(enumeration.OpenBraceToken, enumeration.CloseBraceToken));
                    foreach (EnumMemberDeclarationSyntax item in enumeration.Members)
                        node.Add(item, item.Identifier.Text, FieldImage, item.Identifier.SpanStart, TextRange.Deleted);
                }
                else if (@delegate != null)
                    parent.Add(member, "delegate " + @delegate.Identifier.Text, DelegateImage, @delegate.Identifier.SpanStart, TextRange.Deleted);
                else if (method != null)
                {
                    SyntaxToken name = NameOf(method);
                    TextRange body = method.Body == null ? TextRange.Deleted : Block(method.Body.OpenBraceToken, method.Body.CloseBraceToken);
                    parent.Add(member, MethodText(method) + Parameters(method.ParameterList.Parameters), MethodImage, name.SpanStart, body);
                }
                else if (property != null)
                {
                    var indexer = property as IndexerDeclarationSyntax;
                    var @event = property as EventDeclarationSyntax;
                    SyntaxToken name = indexer != null ? indexer.ThisKeyword : @event != null ? @event.Identifier : ((PropertyDeclarationSyntax)property).Identifier;
                    string text = (@event != null ? "event " : "") + property.Type + " " + name.Text;
                    TextRange body = property.AccessorList == null ? TextRange.Deleted : Block(property.AccessorList.OpenBraceToken, property.AccessorList.CloseBraceToken);
                    parent.Add(member, text, @event != null ? EventImage : PropertyImage, name.SpanStart, body);
                }
                else if (field != null)
                {
                    bool isEvent = field is EventFieldDeclarationSyntax;
                    foreach (VariableDeclaratorSyntax variable in field.Declaration.Variables)
                        parent.Add(member, (isEvent ? "event " : "") + field.Declaration.Type + " " + variable.Identifier.Text, isEvent ? EventImage : FieldImage, variable.Identifier.SpanStart, TextRange.Deleted);
                }
            }
        }

        private static TextRange Block(SyntaxToken open, SyntaxToken close) =>
            open.IsMissing ? TextRange.Deleted : new TextRange(open.SpanStart, close.IsMissing ? -1 : close.Span.End);

        private static SyntaxToken NameOf(BaseMethodDeclarationSyntax method)
        {
            var m = method as MethodDeclarationSyntax;
            var c = method as ConstructorDeclarationSyntax;
            var d = method as DestructorDeclarationSyntax;
            var o = method as OperatorDeclarationSyntax;
            var v = method as ConversionOperatorDeclarationSyntax;
            return m != null ? m.Identifier : c != null ? c.Identifier : d != null ? d.Identifier : o != null ? o.OperatorKeyword : v.OperatorKeyword;
        }

        private static string MethodText(BaseMethodDeclarationSyntax method)
        {
            var m = method as MethodDeclarationSyntax;
            var o = method as OperatorDeclarationSyntax;
            var v = method as ConversionOperatorDeclarationSyntax;
            if (m != null)
                return m.ReturnType + " " + m.Identifier.Text + m.TypeParameterList;
            if (o != null)
                return "operator " + o.OperatorToken.Text;
            if (v != null)
                return "operator " + v.Type;
            var d = method as DestructorDeclarationSyntax;
            return d != null ? "~" + d.Identifier.Text : ((ConstructorDeclarationSyntax)method).Identifier.Text;
        }

        private static string Parameters(IEnumerable<ParameterSyntax> parameters) =>
            "(" + string.Join(", ", parameters.Select(p => p.Type?.ToString() ?? p.Identifier.Text)) + ")";

        #endregion
    }
}

namespace ActiproSoftware.SyntaxEditor.Addons.CSharp.Dom
{
    /// <summary>A namespace, type or member found by the C# parse.</summary>
    public class CSharpAstNode : IAstNode, ParserGenerator.ICollapsibleNode
    {
        private readonly NodeList childNodes = new NodeList();
        private readonly TextRange block;

        internal CSharpAstNode(TextRange textRange, string displayText, int imageIndex, int navigationOffset, TextRange block)
        {
            TextRange = textRange;
            DisplayText = displayText;
            ImageIndex = imageIndex;
            NavigationOffset = navigationOffset;
            this.block = block;
        }

        public IAstNodeList ChildNodes => childNodes;

        public TextRange TextRange { get; }

        public int EndOffset => TextRange.EndOffset;

        /// <summary>As in an outline: "class Plugin", "void Foo(int)".</summary>
        public string DisplayText { get; }

        /// <summary>An image of SyntaxEditor.ReflectionImageList.</summary>
        public int ImageIndex { get; }

        /// <summary>The offset of the name.</summary>
        public int NavigationOffset { get; }

        int ParserGenerator.ICollapsibleNode.StartOffset => block.StartOffset;

        int ParserGenerator.ICollapsibleNode.EndOffset => block.EndOffset;

        /// <summary>True for a node with a body in braces.</summary>
        bool ParserGenerator.ICollapsibleNode.IsCollapsible => !block.IsDeleted;

        internal CSharpAstNode Add(Microsoft.CodeAnalysis.SyntaxNode syntax, string displayText, int imageIndex, int navigationOffset, TextRange block)
        {
            var node = new CSharpAstNode(new TextRange(syntax.SpanStart, syntax.Span.End), displayText, imageIndex, navigationOffset, block);
            childNodes.Add(node);
            return node;
        }

        public override string ToString() => DisplayText;

        private class NodeList : List<IAstNode>, IAstNodeList
        {
        }
    }

    public class CSharpCompilationUnit : CSharpAstNode, ICompilationUnit, ISemanticParseData
    {
        internal CSharpCompilationUnit(TextRange textRange) : base(textRange, string.Empty, -1, 0, TextRange.Deleted) { }

        /// <summary>Roslyn's syntax errors, as <see cref="SyntaxError"/>.</summary>
        public System.Collections.IList SyntaxErrors { get; } = new System.Collections.ArrayList();
    }
}
