/*
 * Tests SimpleSyntaxLanguage hosted in a SyntaxEditor on a shown form, with SemanticParserService
 * parsing in the background. The constructor installs a WinForms synchronization context and
 * starts the service before attaching the language, and Dispose stops it. Each test sets text or
 * types characters, then waits in Parsed until the service has nothing pending for the document
 * and the parse data covers the whole text. The S tests check highlighting, the parse tree,
 * outlining, quick info, member list and parameter info. The last two tests check expression
 * precedence and the errors the parser records with their ranges. The class does not derive from
 * EditorTest, so no editor settings are reset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Simple;
using ActiproSoftware.SyntaxEditor.Addons.Simple.Ast;
using Xunit;

/// <summary>One test per job S1–S6 through SimpleSyntaxLanguage in a SyntaxEditor on a shown form, with the background parse
/// running as in examples/SimpleLanguage; then the parser's rules and error paths.</summary>
public class SimpleLanguageTests : IDisposable
{
    readonly SimpleSyntaxLanguage language = new SimpleSyntaxLanguage();
    readonly Form form = new Form { ClientSize = new Size(700, 500) };
    readonly SyntaxEditor editor = new SyntaxEditor { Dock = DockStyle.Fill };

    public SimpleLanguageTests()
    {
        // A WinForms context runs work posted to it on this thread's message loop, which Ui.Pump
        // drives with DoEvents. An existing context is kept.
        if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        SemanticParserService.Start();
        form.Controls.Add(editor);
        form.Show();
        editor.Document.Language = language;
    }

    public void Dispose()
    {
        SemanticParserService.Stop();
        form.Dispose();
    }

    Document Doc => editor.Document;

    RichTextBox Box => Ui.Find<RichTextBox>(editor);

    /// <summary>The unit the background parse handed to the document for its current text.</summary>
    CompilationUnit Parsed()
    {
        // The key names the request for this document. The wait ends only when nothing is pending
        // and the data is a unit whose EndOffset equals the text length, so a result for an older,
        // shorter text is not accepted. Ui.Pump gives up after 15 s.
        var key = SemanticParserServiceRequest.GetParseHashKey(Doc, Doc);
        Assert.True(Ui.Pump(() => !SemanticParserService.HasPendingRequest(key) && Doc.SemanticParseData is CompilationUnit u && u.EndOffset == Doc.Text.Length));
        return (CompilationUnit)Doc.SemanticParseData;
    }

    CompilationUnit Load(string text)
    {
        Doc.Text = text;
        return Parsed();
    }

    /// <summary>Types each character into the editor's text box as the window procedure gets it, letting the parse catch up.</summary>
    void Type(string text, int at = -1)
    {
        // With the default -1 the caret stays where it is, so consecutive calls continue where the
        // last one stopped.
        if (at >= 0)
            editor.Caret.Offset = at;
        foreach (char c in text)
        {
            // Calling WndProc directly runs the box's own key handling. Waiting for a parse after
            // every character lets popups that depend on the parse see current data.
            Ui.Call(Box, "WndProc", Message.Create(Box.Handle, 0x0102, (IntPtr)c, IntPtr.Zero));   // WM_CHAR
            Parsed();
        }
    }

    /// <summary>
    /// Each error becomes "start-end message", joined with " | ". No errors gives "", which the
    /// tests compare against.
    /// </summary>
    static string Errors(CompilationUnit u) =>
        string.Join(" | ", u.SyntaxErrors.Cast<SyntaxError>().Select(e => e.TextRange.StartOffset + "-" + e.TextRange.EndOffset + " " + e.Message));

    static FunctionDeclaration Function(CompilationUnit u, int i) => (FunctionDeclaration)u.Functions[i];

    /// <summary>
    /// Popups are found by type name; each visible one contributes the text of its first Label.
    /// </summary>
    static IEnumerable<string> Popups() => Application.OpenForms.Cast<Form>()
        .Where(f => f.GetType().Name == "IntelliPromptPopup" && f.Visible).Select(f => f.Controls.OfType<Label>().First().Text);

    /// <summary>
    /// Sorted, so the checks do not depend on the order the list is filled.
    /// </summary>
    string[] MemberList() => editor.IntelliPrompt.MemberList.Cast<IntelliPromptMemberListItem>().Select(i => i.Text).OrderBy(s => s).ToArray();

    [Fact]
    public void S1_Highlighting_ColoursKeywordsCommentsNumbersAndNamesEveryToken()
    {
        Load(language.ExampleText);
        // Each token's name (GetTokenString) with the styles its tokens get: "style colour".
        var styles = Doc.Tokens.GroupBy(t => t.Key ?? "(none)").ToDictionary(g => g.Key, g => string.Join(",", g.Select(t =>
            language.GetHighlightingStyle(t).Key + " " + language.GetHighlightingStyle(t).ForeColor.Name).Distinct()));
        // Every token has a key, so none falls into the "(none)" group.
        Assert.DoesNotContain("(none)", styles.Keys);
        foreach (var keyword in new[] { "function", "return", "var" })
            Assert.Equal("KeywordStyle Blue", styles[keyword]);
        Assert.Equal("CommentStyle Green", styles["Single-line comment"]);
        Assert.Equal("CommentStyle Green", styles["Multi-line comment"]);
        Assert.Equal("NumberStyle Purple", styles["Number"]);
        Assert.Equal("DefaultStyle 0", styles["Identifier"]);   // the default state has its style
        var box = Box;
        Ui.Pump(300);   // the editor shows them so, on tab-indented lines too
        // Selecting in the underlying RichTextBox reads the colour actually drawn, not just the
        // style the language returns.
        box.Select(Doc.Text.IndexOf("function Add"), 8);
        Assert.Equal(Color.Blue.ToArgb(), box.SelectionColor.ToArgb());
        box.Select(Doc.Text.IndexOf("return x"), 6);
        Assert.Equal(Color.Blue.ToArgb(), box.SelectionColor.ToArgb());
        // The example text starts with a comment, so its first two characters must be green.
        box.Select(0, 2);
        Assert.Equal(Color.Green.ToArgb(), box.SelectionColor.ToArgb());
    }

    [Fact]
    public void S2_SemanticParse_BuildsFunctionsStatementsAndReportsErrorsAfterAnEdit()
    {
        var unit = Load(language.ExampleText);
        Assert.Equal("", Errors(unit));
        Assert.Equal(new[] { "Add", "Increment", "IncrementAndMultiply" }, unit.Functions.Cast<FunctionDeclaration>().Select(f => f.Name.Text));
        Assert.Equal("Function Add(x, y)", Function(unit, 0).DisplayText);
        var body = Function(unit, 2).BlockStatement.Statements;
        Assert.Equal(3, body.Count);
        Assert.Equal("result", ((VariableDeclarationStatement)body[0]).Name.Text);
        var assign = (AssignmentStatement)body[1];
        var call = (InvocationExpression)assign.Expression;
        Assert.Equal("result Increment 1", assign.Variable.Text + " " + call.Name.Text + " " + call.Arguments.Count);
        var ret = (BinaryOperatorExpression)((ReturnStatement)body[2]).Expression;
        Assert.Equal("*", ret.Operator);
        Assert.Equal("y", ((SimpleNameExpression)ret.RightExpression).Name.Text);

        // Deleting the ";" of "return x + y;" as a user does: the next parse reports it at the "}" and keeps the statement.
        int semi = Doc.Text.IndexOf("x + y;") + 5;
        // semi is the index of "x + y;" plus 5, which is the ";" itself; that single character is
        // selected and deleted.
        editor.SelectedView.Selection.SelectRange(new TextRange(semi, semi + 1));
        editor.SelectedView.Delete();
        unit = Parsed();
        int brace = Doc.Text.IndexOf('}', semi);
        // The range is the one "}" after the deleted ";". With the brace at 60 it reads "60-61 ';'
        // expected.".
        Assert.Equal(brace + "-" + (brace + 1) + " ';' expected.", Errors(unit));
        Assert.Equal(3, unit.Functions.Count);
        Assert.IsType<ReturnStatement>(Function(unit, 0).BlockStatement.Statements[0]);
    }

    [Fact]
    public void S3_Outlining_OneNodePerFunctionBodyAfterEachParse()
    {
        var unit = Load(language.ExampleText);
        var root = Doc.Outlining.RootNode;
        Assert.Equal(3, root.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(Function(unit, i).BlockStartOffset, root[i].StartOffset);
            Assert.Equal(Function(unit, i).BlockEndOffset, root[i].EndOffset);
            // A node starts at "{" and its EndOffset is exclusive, so the character before it is
            // "}".
            Assert.Equal("{}", "" + Doc.Text[root[i].StartOffset] + Doc.Text[root[i].EndOffset - 1]);
        }
        Type("function D() { }", Doc.Text.Length);
        Assert.Equal(4, root.Count);
        // The typed "function D() { }" ends the text, so its node covers the final "{ }", the last
        // three characters.
        Assert.Equal(Doc.Text.Length - 3 + "-" + Doc.Text.Length, root[3].StartOffset + "-" + root[3].EndOffset);
    }

    [Fact]
    public void S4_QuickInfo_ShowsFunctionSignatureAndParameter()
    {
        Load(language.ExampleText);
        // One past the start of "Add(x" puts the caret inside the name Add.
        editor.Caret.Offset = Doc.Text.IndexOf("Add(x") + 1;
        Assert.True(language.ShowIntelliPromptQuickInfo(editor));
        Assert.Equal(new[] { "function Add(x, y)\nThis function has 2 parameter(s)." }, Popups());
        // "result * y" plus 9 is the y, a parameter of the enclosing function.
        editor.Caret.Offset = Doc.Text.IndexOf("result * y") + 9;
        Assert.True(language.ShowIntelliPromptQuickInfo(editor));
        Assert.Equal(new[] { "(parameter) y\nParameter is of function IncrementAndMultiply." }, Popups());
        editor.Caret.Offset = 5;   // inside the comment
        Assert.False(language.ShowIntelliPromptQuickInfo(editor));
        Assert.Empty(Popups());

        // A keyword in the member list is described as one.
        editor.Caret.Offset = Doc.Text.IndexOf("\treturn x + y");
        Assert.True(language.ShowIntelliPromptMemberList(editor));
        for (int i = 0; i < 4; i++)   // Down to the last of Add, Increment, IncrementAndMultiply, return, var
            Ui.Call(editor, "HandleKey", Keys.Down);
        Assert.Equal("var", editor.IntelliPrompt.MemberList.SelectedItem.Text);
        Assert.Contains("(keyword) var", Popups());
    }

    [Fact]
    public void S5_MemberList_OffersKeywordsAndFunctionsByPlaceAndCompletesASingleMatch()
    {
        Load(language.ExampleText);
        editor.Caret.Offset = Doc.Text.Length;
        Assert.True(language.ShowIntelliPromptMemberList(editor));
        // At the end of the text, outside any function, only "function" is offered. Inside a body,
        // functions and keywords are both offered.
        Assert.Equal(new[] { "function" }, MemberList());
        editor.Caret.Offset = Doc.Text.IndexOf("\treturn x + y");
        Assert.True(language.ShowIntelliPromptMemberList(editor));
        Assert.Equal(new[] { "Add", "Increment", "IncrementAndMultiply", "return", "var" }, MemberList());
        Ui.Call(editor, "HandleKey", Keys.Escape);

        int at = Doc.Text.IndexOf("\treturn x + y");
        Type("IncrementA", at);
        Assert.True(language.IntelliPromptCompleteWord(editor));
        // "IncrementAndMultiply" is 20 characters and "\treturn" is 7, hence 27. The caret ends
        // right after the completed word, at +20.
        Assert.Equal("IncrementAndMultiply\treturn", Doc.Text.Substring(at, 27));
        Assert.Equal(at + 20, editor.Caret.Offset);
        Assert.Empty(Popups());
    }

    [Fact]
    public void S6_ParameterInfo_FollowsCommasAndReopensForTheEnclosingCall()
    {
        Load(language.ExampleText);
        var info = editor.IntelliPrompt.ParameterInfo;
        // The current parameter index and the shown parameter list, the current one bold.
        Func<string> shown = () => info.ParameterIndex + " " + info.Info[0].Substring(info.Info[0].IndexOf('('), info.Info[0].IndexOf("<br/>") - info.Info[0].IndexOf('('));
        Type("x = Add(", Doc.Text.IndexOf("\treturn x + y"));
        Assert.Equal(new[] { "function Add(x, y)\nThis function has 2 parameter(s)." }, Popups());
        Assert.Equal("0 (<b>x</b>, y)", shown());
        Type("1, ");
        Assert.Equal("1 (x, <b>y</b>)", shown());
        Type("Increment(");
        Assert.Equal(new[] { "function Increment(x)\nThis function has 1 parameter(s)." }, Popups());
        Assert.Equal("0 (<b>x</b>)", shown());
        // Closing Increment's call returns to Add's arguments, still at index 1.
        Type("2)");   // back in Add's arguments
        Assert.Equal("1 (x, <b>y</b>)", shown());
        Assert.Equal(new[] { "function Add(x, y)\nThis function has 2 parameter(s)." }, Popups());
        // The text now reads "x = Add(1, Increment(2));". Closing Add hides the info, and the
        // statement parses without errors.
        Type(");");
        Assert.False(info.Visible);
        Assert.Equal("", Errors(Parsed()));
    }

    [Fact]
    public void Parser_ExpressionsCallsAndPrecedence()
    {
        var unit = Load("function G(a) { a = Add(1, 2 * a) - (a + 3) / 4; }");
        Assert.Equal("", Errors(unit));
        // The top node is "-". Its left is the call, whose second argument is "2 * a". Its right
        // is "/", which has the parenthesised "+" as its left side.
        var minus = (BinaryOperatorExpression)((AssignmentStatement)Function(unit, 0).BlockStatement.Statements[0]).Expression;
        Assert.Equal("-", minus.Operator);
        var call = (InvocationExpression)minus.LeftExpression;
        Assert.Equal(2, call.Arguments.Count);
        Assert.Equal(1, ((NumberExpression)call.Arguments[0]).Number);
        var times = (BinaryOperatorExpression)call.Arguments[1];
        Assert.Equal("* 2 a", times.Operator + " " + ((NumberExpression)times.LeftExpression).Number + " " + ((SimpleNameExpression)times.RightExpression).Name.Text);
        var divide = (BinaryOperatorExpression)minus.RightExpression;
        Assert.Equal("/ +", divide.Operator + " " + ((BinaryOperatorExpression)divide.LeftExpression).Operator);
    }

    [Fact]
    public void Parser_ErrorPaths_RecordEachErrorWithItsRangeAndGoOn()
    {
        // Unclosed body: the next function ends it; its outlining node runs to there.
        var unit = Load("function A(x) { var y;\nfunction B() { return 2; }");
        // "function A(x) { var y;" is 22 characters and the newline is at 22, so the "function"
        // that ends the body sits at 23-31.
        Assert.Equal("23-31 '}' expected.", Errors(unit));
        Assert.Equal(2, unit.Functions.Count);
        // An unclosed body keeps BlockEndOffset at -1, while its outlining node ends where the
        // next function begins.
        Assert.Equal(-1, Function(unit, 0).BlockEndOffset);
        Assert.Equal(23, Doc.Outlining.RootNode[0].EndOffset);

        // A call missing an argument, a function without a name, text before a function.
        Assert.Equal("26-27 Expression expected.", Errors(Load("function A() { x = Add(1, ; }")));
        unit = Load("function (x) { return x; } function B() { }");
        // The "(" at 9 stands where the name should be. The nameless function is dropped, leaving
        // only B.
        Assert.Equal("9-10 Function name expected.", Errors(unit));
        Assert.Equal("Function B()", Function(unit, 0).DisplayText);
        Assert.Equal(1, unit.Functions.Count);
        unit = Load("x = 1; function C() {}");
        // The stray "x" at 0-1 is reported, and parsing goes on to C.
        Assert.Equal("0-1 'function' expected.", Errors(unit));
        Assert.Equal("C", Function(unit, 0).Name.Text);
    }
}
