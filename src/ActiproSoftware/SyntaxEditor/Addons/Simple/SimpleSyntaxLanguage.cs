namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;
	using ActiproSoftware.SyntaxEditor.Addons.Simple.Ast;
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Text;

	/// <summary>
	/// Provides support for the Simple language.
	/// </summary>
	public class SimpleSyntaxLanguage : MergableSyntaxLanguage, ISemanticParserServiceProcessor
	{

		/// <summary>
		/// Created once per language instance and handed out by MergableLexicalParser, so every
		/// document using this language shares the same lexical parser.
		/// </summary>
		private SimpleLexicalParser lexicalParser = new SimpleLexicalParser(true);

		public SimpleSyntaxLanguage() : base("Simple")
		{
			this.ExampleText = @"/*
	The SIMPLE language example demonstrates a C-like
	language that only knows several keywords
	and operators.  All variables are integer numbers.
	See the grammar definition for EBNF notation
	of the semantic grammar.
	
	This sample is intended to provide a simple base 
	for implementing your own advanced language 
	add-on.  It even demonstrates a high-level 
	implementation of IntelliPrompt for function
	names, parameters, and keywords.
*/

function Add(x, y) {
	return x + y;
}

function Increment(x) {
	return (x + 1);
}

function IncrementAndMultiply(x, y) {
	// This function calls another function
	var result;
	result = Increment(x);
	return result * y;
}
";

			// Define common language highlighting styles
			//
			this.HighlightingStyles.Add(new HighlightingStyle("KeywordStyle", null, Color.Blue, Color.Empty));
			this.HighlightingStyles.Add(new HighlightingStyle("CommentStyle", null, Color.Green, Color.Empty));
			this.HighlightingStyles.Add(new HighlightingStyle("NumberStyle", null, Color.Purple, Color.Empty));
			this.HighlightingStyles.Add(new HighlightingStyle("DefaultStyle", null, Color.Empty, Color.Empty));

			// Define lexical states
			//
			this.LexicalStates.Add(new DefaultLexicalState(0, "DefaultState"));

			// Assign lexical state defaults
			//
			this.DefaultLexicalState = this.LexicalStates["DefaultState"];
			this.LexicalStates["DefaultState"].DefaultHighlightingStyle = this.HighlightingStyles["DefaultStyle"];
		}

		#region ISemanticParserServiceProcessor Implementation

		void ISemanticParserServiceProcessor.Process(SemanticParserServiceRequest request)
		{
			// Runs on the semantic parser service's worker thread. The result is cast with "as",
			// so a parse that returns anything other than ISemanticParseData stores null rather
			// than throwing.
			request.SemanticParseData = MergableLexicalParserManager.PerformSemanticParse(this, request.TextBufferReader, request.Filename) as ISemanticParseData;
		}

		#endregion

		#region Private Members

		/// <summary>
		/// Gets the quick info for the specified location.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <param name="offset">The offset in the source code.  If the quick info is found at a valid location, this will be updated to point to the start of the token in the source code.</param>
		/// <returns>An HTML string describing the quick info for the specified location.</returns>
		private string GetQuickInfo(SyntaxEditor syntaxEditor, ref int offset)
		{
			// Get token
			//
			TextStream textStream = syntaxEditor.Document.GetTextStream(offset);
			// Moving to the token start makes the returned offset point at the start of the
			// identifier, not at the middle of it where the mouse or caret happened to be.
			if (!textStream.IsAtTokenStart)
				textStream.GoToCurrentTokenStart();
			offset = textStream.Offset;
			// Only identifiers get quick info. Keywords, numbers and punctuation return null, but
			// offset has still been moved to their token start.
			if (textStream.Token.ID != SimpleTokenID.Identifier)
				return null;
			string identifierName = textStream.TokenText;

			// Get the syntax node for the selected token
			//
			CompilationUnit compilationUnit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
			AstNode astNode = null;
			// SemanticParseData can be null or stale while a background parse is pending, so no
			// tip is offered until a CompilationUnit is present.
			if (compilationUnit != null)
				astNode = compilationUnit.FindNodeRecursive(textStream.Offset) as AstNode;

			// Try to match something from the source code
			//
			if (astNode != null)
			{
				// Check function parameters
				//
				FunctionDeclaration functionDeclaration = astNode.FindAncestor(typeof(FunctionDeclaration)) as FunctionDeclaration;
				if (functionDeclaration != null)
				{
					// FindAncestor also matches the function's name and parameter list. Parameter
					// names are only reported when the token lies inside the braces of the body,
					// so hovering over the declaration header falls through to the function lookup
					// below.
					if (!functionDeclaration.BlockStatement.Contains(textStream.Offset))
						functionDeclaration = null;
					if (functionDeclaration != null)
					{
						// Parameters shadow function names: inside a body, an identifier matching
						// both resolves to the parameter.
						foreach (Identifier parameter in functionDeclaration.Parameters)
						{
							if (parameter.Text == identifierName)
								return GetQuickInfoForFunctionParameter(syntaxEditor, parameter, true);
						}
					}
				}

				// Check functions
				//
				foreach (FunctionDeclaration item in compilationUnit.Functions)
				{
					// Matching is by exact, case-sensitive text. If two functions share a name,
					// the first one declared wins.
					if (item.Name.Text == identifierName)
						return GetQuickInfoForFunctionDeclaration(syntaxEditor, item, -1, true);
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the quick info for the specified location.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <param name="functionDeclaration">The function declaration reference.</param>
		/// <param name="parameterIndex">The parameter index which should be emphasized.</param>
		/// <returns>An HTML string describing the quick info for the specified location.</returns>
		private string GetQuickInfoForFunctionDeclaration(SyntaxEditor syntaxEditor, FunctionDeclaration functionDeclaration, int parameterIndex, bool reflectionIconsEnabled)
		{
			StringBuilder stringBuilder = new StringBuilder();

			// Include an image
			//
			if (reflectionIconsEnabled)
				stringBuilder.Append("<img src=\"resource:PublicMethod\" align=\"absbottom\"/> ");

			// Define the method syntax
			//
			stringBuilder.Append("<span style=\"color: blue;\">function</span> ");
			// Names are escaped because the result is rendered as IntelliPrompt markup, and raw
			// text could inject tags.
			stringBuilder.Append(string.Format("<span style=\"color: teal;\">{0}</span>", IntelliPrompt.EscapeMarkupText(functionDeclaration.Name.Text)));
			stringBuilder.Append("(");
			IAstNodeList parameters = functionDeclaration.Parameters;
			for (int i = 0; i < parameters.Count; i++)
			{
				if (i > 0)
					stringBuilder.Append(", ");
				// Passing -1 (or any index out of range) emphasises no parameter. The
				// parameter-info path passes the current argument index so that argument is shown
				// in bold.
				if (parameterIndex == i)
					stringBuilder.Append("<b>");
				stringBuilder.Append(IntelliPrompt.EscapeMarkupText(((Identifier)parameters[i]).Text));
				if (parameterIndex == i)
					stringBuilder.Append("</b>");
			}
			stringBuilder.Append(")<br/>");

			// Add a description
			//
			stringBuilder.Append(string.Format("<span style=\"color: green;\">This function has {0} parameter(s).</span>", parameters.Count));

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Gets the quick info for the specified location.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <param name="parameterName">The function's parameter name.</param>
		/// <returns>An HTML string describing the quick info for the specified location.</returns>
		private string GetQuickInfoForFunctionParameter(SyntaxEditor syntaxEditor, Identifier parameterName, bool reflectionIconsEnabled)
		{
			// The cast assumes the identifier's parent is its FunctionDeclaration, which holds for
			// parameter identifiers because they are children under ParameterContextID.
			return string.Format("<i style=\"color: gray;\">(parameter)</i> {0}<b>{1}</b><br/><span style=\"color: green;\">Parameter is of function {2}.</span>", 
				reflectionIconsEnabled ? "<img src=\"resource:PublicField\" align=\"absbottom\"/> " : string.Empty, 
				IntelliPrompt.EscapeMarkupText(parameterName.Text), 
				IntelliPrompt.EscapeMarkupText(((FunctionDeclaration)parameterName.ParentNode).Name.Text));
		}
	
		/// <summary>
		/// Gets the quick info for the specified location.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <param name="keyword">The keyword.</param>
		/// <returns>An HTML string describing the quick info for the specified location.</returns>
		private string GetQuickInfoForKeyword(SyntaxEditor syntaxEditor, string keyword)
		{
			return string.Format("<i style=\"color: gray;\">(keyword)</i> <b>{0}</b>", IntelliPrompt.EscapeMarkupText(keyword));
		}

		/// <summary>
		/// Shows the IntelliPrompt member list.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <param name="completeWord">Indicates whether to auto-complete the word if there is only one visible item in the member list.</param>
		/// <returns><see langword="true"/> if the method succeeds; otherwise, <see langword="false"/>.</returns>
		private bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor, bool completeWord)
		{
			// Ensure the document has finished parsing
			//
			SemanticParserService.WaitForParse(SemanticParserServiceRequest.GetParseHashKey(syntaxEditor.Document, syntaxEditor.Document));

			// Get a reference to the member list
			//
			IntelliPromptMemberList memberList = syntaxEditor.IntelliPrompt.MemberList;
			// The list is reset and cleared on every call so that allowed characters and items
			// from the previous display do not carry over.
			memberList.ResetAllowedCharacters();
			memberList.Clear();
			memberList.ImageList = SyntaxEditor.ReflectionImageList;

			// Calculate the current replacement range
			//
			TextRange replacementRange = TextRange.Deleted;
			TextStream textStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
			// When the caret sits at a token boundary, the word being typed is the token just
			// before it, and only an identifier qualifies. Inside a token, that whole token is
			// replaced.
			if (textStream.IsAtTokenStart)
			{
				if (textStream.Offset > 0)
				{
					textStream.GoToPreviousToken();
					if (textStream.Token.ID == SimpleTokenID.Identifier)
						replacementRange = textStream.Token.TextRange;
				}
			}
			else
			{
				textStream.GoToCurrentTokenStart();
				replacementRange = textStream.Token.TextRange;
			}

			// Find the related syntax node
			//
			CompilationUnit compilationUnit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
			AstNode astNode = null;
			if (compilationUnit != null)
				astNode = compilationUnit.FindNodeRecursive(textStream.Offset) as AstNode;

			// Fill the member list
			//
			Hashtable items = new Hashtable();
			// No node at the caret means the caret is outside any function, where only "function"
			// is valid. Inside a node, statement keywords and function names are offered. 51 and
			// 15 are image indexes in ReflectionImageList.
			if (astNode == null)
			{
				// Keyed by text, so a function named like a keyword, or two functions with the
				// same name, yield a single entry; the last write wins.
				items["function"] = new IntelliPromptMemberListItem("function", 51);
			}
			else
			{
				items["return"] = new IntelliPromptMemberListItem("return", 51);
				items["var"] = new IntelliPromptMemberListItem("var", 51);
			}
			if ((compilationUnit != null) && (astNode != null))
			{
				foreach (FunctionDeclaration functionDeclaration in compilationUnit.Functions)
					items[functionDeclaration.Name.Text] = new IntelliPromptMemberListItem(functionDeclaration.Name.Text, 15, functionDeclaration);
			}

			// Add the items from the hash table
			//
			if (items.Count > 0)
			{
				IntelliPromptMemberListItem[] itemArray = new IntelliPromptMemberListItem[items.Count];
				items.Values.CopyTo(itemArray, 0);
				memberList.AddRange(itemArray);
			}

			// Show if we have any items
			//
			if (memberList.Count > 0)
			{
				// With completeWord set, a single match is completed in place. Otherwise the list
				// opens over the partial word so that typing keeps filtering it.
				if (replacementRange.IsDeleted)
					memberList.Show();
				else if (completeWord)
					memberList.CompleteWord(replacementRange.StartOffset, replacementRange.Length);
				else
					memberList.Show(replacementRange.StartOffset, replacementRange.Length);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Shows the IntelliPrompt parameter info list.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <param name="offset">The offset for which to show the parameter info.</param>
		/// <returns><see langword="true"/> if the method succeeds; otherwise, <see langword="false"/>.</returns>
		private bool ShowParameterInfoCore(SyntaxEditor syntaxEditor, int offset)
		{
			// Hide the parameter info in case it's already visible
			//
			syntaxEditor.IntelliPrompt.ParameterInfo.Hide();
			// SelectedIndex is reset to 0 because exactly one Info entry is added below, and
			// UpdateParameterInfoSelectedText indexes Info by SelectedIndex.
			syntaxEditor.IntelliPrompt.ParameterInfo.Info.Clear();
			syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex = 0;

			// Look for the method name (token immediately preceding the open parentheses)
			//
			TextStream textStream = syntaxEditor.Document.GetTextStream(offset);
			// offset is the position just after "(", so the tokens before it must be "(" and then
			// an identifier, with no whitespace between, for a call to be recognised.
			if (!textStream.IsAtTokenStart)
				textStream.GoToCurrentTokenStart();
			textStream.GoToPreviousToken();
			if (textStream.Token.ID != SimpleTokenID.OpenParenthesis)
				return false;
			textStream.GoToPreviousToken();
			if (textStream.Token.ID != SimpleTokenID.Identifier)
				return false;
			string token = textStream.TokenText;

			// Find the related syntax node
			//
			CompilationUnit compilationUnit = syntaxEditor.Document.SemanticParseData as CompilationUnit;
			AstNode astNode = null;
			if (compilationUnit != null)
				astNode = compilationUnit.FindNodeRecursive(textStream.Offset) as AstNode;

			// Try to match something from the source code
			//
			if (astNode != null)
			{
				// Check function parameters
				//
				FunctionDeclaration functionDeclaration = astNode.FindAncestor(typeof(FunctionDeclaration)) as FunctionDeclaration;
				if (functionDeclaration != null)
				{
					// Calls are only recognised inside a function body. A call written outside any
					// body shows no parameter info even if the function exists.
					if (!functionDeclaration.BlockStatement.Contains(textStream.Offset))
						functionDeclaration = null;
					if (functionDeclaration != null)
					{
						// Compare the name
						//
						foreach (FunctionDeclaration item in compilationUnit.Functions)
						{
							if (item.Name.Text == token)
							{
								// Make sure it has parameters
								//
								IAstNodeList parameters = item.Parameters;
								// Functions without parameters get no parameter tip. The break
								// stops the search at the first function with a matching name.
								if (parameters.Count > 0)
								{
									// Calculate the valid range
									//
									TextRange validRange = new TextRange(offset);
									// Steps back onto the "(" so GoToNextMatchingToken can find
									// its ")". The valid range then runs from just after "("
									// through the ")".
									textStream.Offset = offset - 1;
									if (textStream.GoToNextMatchingToken(textStream.Token))
										validRange = new TextRange(offset, textStream.Offset + 1);
									else
									{
										// With no matching ")" yet, the tip stays valid to the end
										// of the current line. Max keeps the range non-empty when
										// offset lies at the line end.
										int lineIndex = syntaxEditor.Document.Lines.IndexOf(offset);
										validRange = new TextRange(offset, Math.Max(offset, syntaxEditor.Document.Lines[lineIndex].EndOffset) + 1);
									}

									// Prepare
									//
									syntaxEditor.IntelliPrompt.ParameterInfo.ValidTextRange = validRange;
									syntaxEditor.IntelliPrompt.ParameterInfo.CloseDelimiterCharacter = ')';
									// The parameter index must be computed before the markup is
									// built, so that the argument under the caret is the one
									// emphasised.
									syntaxEditor.IntelliPrompt.ParameterInfo.UpdateParameterIndex();
									syntaxEditor.IntelliPrompt.ParameterInfo.Info.Add(GetQuickInfoForFunctionDeclaration(syntaxEditor, item, syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex, true));
									// Context is read back by UpdateParameterInfoSelectedText to
									// rebuild the text when the argument index changes.
									syntaxEditor.IntelliPrompt.ParameterInfo.Context = item;

									// Show
									//
									syntaxEditor.IntelliPrompt.ParameterInfo.Show(offset);
									
									return true;
								}
								else
									break;
							}
						}
					}
				}
			}

			return false;
		}
	
		/// <summary>
		/// Updates the parameter info selected text.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <param name="force">if set to <see langword="true"/> indicates whether to force an update.</param>
		/// <returns><see langword="true"/> if the method succeeds; otherwise, <see langword="false"/>.</returns>
		private bool UpdateParameterInfoSelectedText(SyntaxEditor syntaxEditor, bool force)
		{
			if (syntaxEditor.IntelliPrompt.ParameterInfo.Visible)
			{
				if (syntaxEditor.IntelliPrompt.ParameterInfo.Context is FunctionDeclaration)
				{
					FunctionDeclaration functionDeclaration = (FunctionDeclaration)syntaxEditor.IntelliPrompt.ParameterInfo.Context;
					// Info is rebuilt either when forced or when the entry at SelectedIndex is
					// empty. Both branches regenerate the markup with the current ParameterIndex.
					if (force || (syntaxEditor.IntelliPrompt.ParameterInfo.Info[syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex] == null))
					{
						syntaxEditor.IntelliPrompt.ParameterInfo.Info[syntaxEditor.IntelliPrompt.ParameterInfo.SelectedIndex] = this.GetQuickInfoForFunctionDeclaration(syntaxEditor, functionDeclaration, syntaxEditor.IntelliPrompt.ParameterInfo.ParameterIndex, true);
						return true;
					}
				}
			}
			return false;
		}

		#endregion
	
		#region Serialization

		/// <summary>
		/// Resets the <see cref="P:ActiproSoftware.SyntaxEditor.Addons.Simple.SimpleSyntaxLanguage.AutomaticOutliningBehavior"/> property to its default value.
		/// </summary>
		public override void ResetAutomaticOutliningBehavior()
		{
			// The default makes outlining follow each completed semantic parse rather than lexical
			// changes, because the collapsible regions come from the function AST nodes.
			this.AutomaticOutliningBehavior = AutomaticOutliningBehavior.SemanticParseDataChange;
		}

		/// <summary>
		/// Determines whether the <see cref="P:ActiproSoftware.SyntaxEditor.Addons.Simple.SimpleSyntaxLanguage.AutomaticOutliningBehavior"/> property should be persisted.
		/// </summary>
		/// <returns><see langword="true"/> if the property has been changed from its default value; otherwise, <see langword="false"/>.</returns>
		public override bool ShouldSerializeAutomaticOutliningBehavior()
		{
			return (this.AutomaticOutliningBehavior != AutomaticOutliningBehavior.SemanticParseDataChange);
		}

		#endregion

		#region Token Creation

		/// <summary>
		/// Creates the document end token for the language.
		/// </summary>
		/// <param name="startOffset">The starting offset of the token.</param>
		/// <param name="lexicalState">The lexical state in which the document end token exists.</param>
		/// <returns>The document end token instance.</returns>
		public override IToken CreateDocumentEndToken(int startOffset, ILexicalState lexicalState)
		{
			// A zero-length token carrying ID 1, which GetTokenString reports as "Document end".
			return new SimpleToken(startOffset, 0, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, SimpleTokenID.DocumentEnd));
		}

		/// <summary>
		/// Creates a token in the language which represents invalid parse text.
		/// </summary>
		/// <param name="startOffset">The starting offset of the token.</param>
		/// <param name="length"> The length of the token.</param>
		/// <param name="lexicalState">The lexical state in which the invalid text exists.</param>
		/// <returns>The new <see cref="IToken"/> instance.</returns>
		public override IToken CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState)
		{
			// ID 0 marks invalid text. It has no entry in GetTokenString, so its name is null.
			return new SimpleToken(startOffset, length, LexicalParseFlags.None, null, new LexicalStateAndIDTokenLexicalParseData(lexicalState, SimpleTokenID.Invalid));
		}

		/// <summary>
		/// Creates and returns a new token instance.
		/// </summary>
		/// <param name="startOffset">The starting offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="lexicalParseFlags">The <see cref="LexicalParseFlags"/> which indicate the lexical parsing operations that were performed when creating the <see cref="IToken"/>.</param>
		/// <param name="parentToken">The parent <see cref="IToken"/> instance that contains the new token.</param>
		/// <param name="lexicalParseData">The <see cref="ITokenLexicalParseData"/> instance which specifies the per-token data specific to lexical tokenization.</param>
		/// <returns>The new <see cref="IToken"/> instance.</returns>
		public override IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
		{
			return new SimpleToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
		}

		#endregion

		/// <summary>
		/// Resets the <see cref="P:ActiproSoftware.SyntaxEditor.Addons.Simple.SimpleSyntaxLanguage.ErrorDisplayEnabled"/> property to its default value.
		/// </summary>
		public override void ResetErrorDisplayEnabled()
		{
			this.ErrorDisplayEnabled = true;
		}

		/// <summary>
		/// Determines whether the <see cref="P:ActiproSoftware.SyntaxEditor.Addons.Simple.SimpleSyntaxLanguage.ErrorDisplayEnabled"/> property should be persisted.
		/// </summary>
		/// <returns><see langword="true"/> if the property has been changed from its default value; otherwise, <see langword="false"/>.</returns>
		public override bool ShouldSerializeErrorDisplayEnabled()
		{
			return (this.ErrorDisplayEnabled != true);
		}

		#region Highlighting

		/// <summary>
		/// Gets the highlighting style for a specified token.
		/// </summary>
		/// <param name="token">The <see cref="IToken"/> whose highlighting style is being requested.</param>
		/// <returns>The <see cref="HighlightingStyle"/> for the specified <see cref="IToken"/>.</returns>
		public override HighlightingStyle GetHighlightingStyle(IToken token)
		{
			int tokenID = token.ID;

			switch (tokenID)
			{
				case SimpleTokenID.SingleLineComment:
				case SimpleTokenID.MultiLineComment:
					return this.HighlightingStyles["CommentStyle"];

				case SimpleTokenID.Number:
					return this.HighlightingStyles["NumberStyle"];
			}

			// Keywords
			//
			if ((tokenID > 10) && (tokenID < 14))
				return this.HighlightingStyles["KeywordStyle"];

			return token.LexicalState.DefaultHighlightingStyle;	// Default for all other tokens
		}

		#endregion

		/// <summary>
		/// Gets a token text for a specific language token identifier.
		/// </summary>
		/// <param name="tokenID">The token identifier whose text string is being requested.</param>
		/// <returns>The token text for the specified token identifier.</returns>
		public override string GetTokenString(int tokenID)
		{
			// Check keywords
			//
			if ((tokenID > 10) && (tokenID < 14))
				return SimpleTokenID.GetTokenKey(tokenID).ToLower();

			// Check other tokens
			//
			switch (tokenID)
			{
				// Special Tokens
				//
				case SimpleTokenID.DocumentEnd:
					return "Document end";
				case SimpleTokenID.Whitespace:
					return "Whitespace";
				case SimpleTokenID.LineTerminator:
					return "Line terminator";
				case SimpleTokenID.SingleLineComment:
					return "Single-line comment";
				case SimpleTokenID.MultiLineComment:
					return "Multi-line comment";
				case SimpleTokenID.Number:
					return "Number";
				case SimpleTokenID.Identifier:
					return "Identifier";
				
				//
				// Operator/Punctuators Tokens
				//
				case SimpleTokenID.OpenCurlyBrace:
					return "{";
				case SimpleTokenID.CloseCurlyBrace:
					return "}";
				case SimpleTokenID.OpenParenthesis:
					return "(";
				case SimpleTokenID.CloseParenthesis:
					return ")";
				case SimpleTokenID.Comma:
					return ",";
				case SimpleTokenID.SemiColon:
					return ";";
				case SimpleTokenID.Addition:
					return "+";
				case SimpleTokenID.Subtraction:
					return "-";
				case SimpleTokenID.Multiplication:
					return "*";
				case SimpleTokenID.Division:
					return "/";
				case SimpleTokenID.Assignment:
					return "=";
				case SimpleTokenID.Equality:
					return "==";
				case SimpleTokenID.Inequality:
					return "!=";
			}

			return null;
		}

		/// <summary>
		/// Auto-completes the word at the caret.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <returns><see langword="true"/> if the method succeeds; otherwise, <see langword="false"/>.</returns>
		public override bool IntelliPromptCompleteWord(SyntaxEditor syntaxEditor)
		{
			return this.ShowIntelliPromptMemberList(syntaxEditor, true);
		}

		/// <summary>
		/// Gets a value indicating whether IntelliPrompt member lists are supported.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if IntelliPrompt member lists are supported; otherwise, <see langword="false"/>.
		/// </value>
		public override bool IntelliPromptMemberListSupported
		{
			get { return true; }
		}
	
		/// <summary>
		/// Gets a value indicating whether IntelliPrompt parameter info is supported.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if IntelliPrompt parameter info is supported; otherwise, <see langword="false"/>.
		/// </value>
		public override bool IntelliPromptParameterInfoSupported
		{
			get { return true; }
		}
		
		/// <summary>
		/// Gets a value indicating whether IntelliPrompt quick info is supported.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if IntelliPrompt quick info is supported; otherwise, <see langword="false"/>.
		/// </value>
		public override bool IntelliPromptQuickInfoSupported
		{
			get { return true; }
		}

		#region Serialization

		/// <summary>
		/// Resets the <see cref="P:ActiproSoftware.SyntaxEditor.Addons.Simple.SimpleSyntaxLanguage.LineCommentDelimiter"/> property to its default value.
		/// </summary>
		public override void ResetLineCommentDelimiter()
		{
			this.LineCommentDelimiter = "//";
		}

		/// <summary>
		/// Determines whether the <see cref="P:ActiproSoftware.SyntaxEditor.Addons.Simple.SimpleSyntaxLanguage.LineCommentDelimiter"/> property should be persisted.
		/// </summary>
		/// <returns><see langword="true"/> if the property has been changed from its default value; otherwise, <see langword="false"/>.</returns>
		public override bool ShouldSerializeLineCommentDelimiter()
		{
			return this.LineCommentDelimiter != "//";
		}

		#endregion

		/// <summary>
		/// Gets the <see cref="IMergableLexicalParser"/> used to parse text in this language.
		/// </summary>
		/// <value>The <see cref="IMergableLexicalParser"/> used to parse text in this language.</value>
		protected override IMergableLexicalParser MergableLexicalParser
		{
			get { return this.lexicalParser; }
		}

		/// <summary>
		/// Called when the <see cref="E:ActiproSoftware.SyntaxEditor.SyntaxLanguage.IntelliPromptMemberListItemDescriptionRequested"/> event occurs.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> control which owns this language.</param>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains event data.</param>
		protected override void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e)
		{
			// Get the selected member list item
			//
			IntelliPromptMemberListItem item = syntaxEditor.IntelliPrompt.MemberList.SelectedItem;
			if (item == null)
				return;

			// Handle each possible kind of item context
			//
			if (item.Tag is FunctionDeclaration)
				item.Description = this.GetQuickInfoForFunctionDeclaration(syntaxEditor, (FunctionDeclaration)item.Tag, -1, false);
			else if (item.Tag is Identifier)
			{
				Identifier identifier = (Identifier)item.Tag;
				if ((identifier.ParentNode is FunctionDeclaration) && (identifier.ContextID == FunctionDeclaration.ParameterContextID))
					item.Description = this.GetQuickInfoForFunctionParameter(syntaxEditor, identifier, false);
			}
			else
			{
				// Keyword items carry no Tag, so they are recognised only by image index 51. Any
				// other untagged item with that index would also get a keyword description.
				if (item.ImageIndex == 51)
					item.Description = this.GetQuickInfoForKeyword(syntaxEditor, item.Text);
			}
		}

		/// <summary>
		/// Called when the <see cref="ActiproSoftware.SyntaxEditor.IntelliPromptParameterInfo.ParameterIndexChanged"/> event occurs.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> control which owns this language.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains event data.</param>
		protected override void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e)
		{
			// Modify the item's text whenever its state changes
			//
			if (this.UpdateParameterInfoSelectedText(syntaxEditor, true))
			{
				// We need to measure the parameter info to resize it when the selected item text changes
				//
				IntelliPromptParameterInfo parameterInfo = syntaxEditor.IntelliPrompt.ParameterInfo;
				// The old top-left corner is kept, so the tip resizes in place after its text
				// changes length.
				Rectangle bounds = syntaxEditor.IntelliPrompt.ParameterInfo.Bounds;
				parameterInfo.MeasureAndResize(bounds.Location);
			}
		}

		/// <summary>
		/// Occurs after pressing certain keyboard keys.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> which raised the event.</param>
		/// <param name="e">The <see cref="KeyTypedEventArgs"/> instance</param>
		protected override void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e)
		{
			switch (e.KeyChar)
			{
				case '(':	// Method calls
					// Don't invoke if the syntax editor is empty
					//
					if (syntaxEditor.Caret.Offset > 1)
						this.ShowParameterInfoCore(syntaxEditor, syntaxEditor.Caret.Offset);
					break;
				case ')':
					// After ")" the backward scan skips the closed group, so the tip reopens for
					// an enclosing call if there is one.
					if (syntaxEditor.Caret.Offset > 1)
						this.ShowIntelliPromptParameterInfo(syntaxEditor);
					break;
				case ',':	// Method calls
					// Don't invoke if the syntax editor is empty or if inside of a string or comment
					//
					if ((!syntaxEditor.IntelliPrompt.ParameterInfo.Visible) && (syntaxEditor.Caret.Offset > 1))
					{
						// Comments are in the same DefaultState here, so this check does not keep
						// commas inside comments from triggering.
						if (syntaxEditor.SelectedView.GetCurrentToken().LexicalState == this.LexicalStates["DefaultState"])
							this.ShowIntelliPromptParameterInfo(syntaxEditor);
					}
					break;
			}
		}

		/// <summary>
		/// Called when the <see cref="E:ActiproSoftware.SyntaxEditor.EditorView.MouseHover"/> event occurs while the mouse is hovering over a <see cref="View"/>.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> control which owns this language.</param>
		/// <param name="e"><see cref="EditorViewMouseEventArgs"/> that contains event data.</param>
		protected override void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e)
		{
			// Make sure we aren't superceding something else
			//
			if ((e.HitTestResult.Token == null) || (e.ToolTipText != null))
				return;

			// Get the related documenation
			//
			int offset = e.HitTestResult.Token.StartOffset;
			e.ToolTipText = this.GetQuickInfo(syntaxEditor, ref offset);
		}

		/// <summary>
		/// Performs automatic outlining for a <see cref="Document"/>.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose outlining is being automatically updated.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> that was parsed in the <see cref="Document"/>'s incremental parse.</param>
		/// <returns>A <see cref="TextRange"/> that describes the region of lines whose outlining was modified.</returns>
		public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
		{
			// While a newer parse is queued, SemanticParseData is out of date, so outlining is
			// skipped and TextRange.Deleted reports that nothing changed. It runs again once the
			// data changes.
			if (!SemanticParserService.HasPendingRequest(SemanticParserServiceRequest.GetParseHashKey(document, document)))
				return new CollapsibleNodeOutliningParser().UpdateOutlining(document, parseTextRange, document.SemanticParseData as CompilationUnit);
			return TextRange.Deleted;
		}

		/// <summary>
		/// Performs a semantic parse on a range of text.
		/// </summary>
		/// <param name="document">>The <see cref="Document"/> to operate on.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> in which to perform the semantic parse.</param>
		/// <param name="flags">A combination of <see cref="SemanticParseFlags"/> that indicate options about the parse.</param>
		/// <remarks>
		/// <para>The <see cref="TextRange"/> parameter is generally determined to be the entire <see cref="Document"/>
		/// by the needs of the semantic parser, however this behavior can be overridden by a <see cref="SyntaxLanguage"/>
		/// to perform smart semantic parsing on only <em>part</em> of a document.</para>
		/// <para>You can determine if a document is being reparsed in its entirety, meaning that the
		/// <see cref="Document.SemanticParseData"/> will be replaced, by determining if the <see cref="SemanticParseFlags.Reparse"/> flag
		/// was specified; if so, then you should reparse the entire document by overriding the
		/// <paramref name="parseTextRange"/> parameter.  Semantic parse data that is cached with the
		/// <see cref="Document"/> can be accessed through the document's <see cref="Document.SemanticParseData"/>
		/// property.</para>
		/// <para>This method merges the existing <see cref="IToken"/> hierarchy of the <see cref="Document"/> with the updated text provided
		/// by the <see cref="TextStream"/>.  The <see cref="TextStream"/> must always return a new set of <see cref="IToken"/> instances in
		/// order for the merge to function.</para>
		/// <para>Derived classes should override this method to add language-specific behavior.</para>
		/// </remarks>
		public override void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
		{
			// Queued on the background semantic parser service; the result arrives later through
			// ISemanticParserServiceProcessor.Process. 200 is passed as the request's first
			// argument.
			SemanticParserService.Parse(new SemanticParserServiceRequest(200, document, parseTextRange, flags, this, document));
		}

		/// <summary>
		/// Performs a semantic parse on a range of text.
		/// </summary>
		/// <param name="manager">The manager which coordinates the merging of the language's lexical text and the <see cref="Document"/>.</param>
		/// <returns>An object instance that contains the results of the parse.</returns>
		protected override object PerformSemanticParse(MergableLexicalParserManager manager)
		{
			SimpleRecursiveDescentLexicalParser lexer = new SimpleRecursiveDescentLexicalParser(this, manager);
			// Tokens must be initialised before the parser reads from the lexer.
			lexer.InitializeTokens();
			SimpleSemanticParser parser = new SimpleSemanticParser(lexer);
			parser.Parse();
			return parser.CompilationUnit;
		}

		/// <summary>
		/// Shows the IntelliPrompt member list.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <returns><see langword="true"/> if the method succeeds; otherwise, <see langword="false"/>.</returns>
		public override bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor)
		{
			return this.ShowIntelliPromptMemberList(syntaxEditor, false);
		}

		/// <summary>
		/// Shows the IntelliPrompt parameter info list.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <returns><see langword="true"/> if the method succeeds; otherwise, <see langword="false"/>.</returns>
		public override bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor)
		{
			// The backward search for the enclosing "(" is capped at 500 characters before the
			// caret, keeping the scan cheap in long documents.
			int min = Math.Max(0, syntaxEditor.Caret.Offset - 500);
			int offset = -1;

			// Move backward...
			//
			TextStream textStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
			textStream.GoToCurrentTokenStart();
			bool openParenFound = false;
			while (textStream.Offset > min)
			{
				IToken token = textStream.ReadTokenReverse();
				switch (token.ID)
				{
					// Closed "}" and ")" groups are jumped over whole, so commas and parentheses
					// of nested calls do not end the search.
					case SimpleTokenID.CloseCurlyBrace:
					case SimpleTokenID.CloseParenthesis:
						textStream.GoToPreviousMatchingToken(token);
						break;

					case SimpleTokenID.OpenParenthesis:
						// Points just after "(", which is the offset ShowParameterInfoCore
						// expects.
						offset = token.EndOffset;
						openParenFound = true;
						break;
				}
				if (openParenFound)
					break;
			}

			if (offset != -1)
				return this.ShowParameterInfoCore(syntaxEditor, offset);
			return false;
		}

		/// <summary>
		/// Shows the IntelliPrompt quick info.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance.</param>
		/// <returns><see langword="true"/> if the method succeeds; otherwise, <see langword="false"/>.</returns>
		public override bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor)
		{
			int offset = syntaxEditor.Caret.Offset;
			string info = this.GetQuickInfo(syntaxEditor, ref offset);
			// If nothing is found at the caret, the character before it is tried, so a caret just
			// past the end of an identifier still gets a tip.
			if ((info == null) && (offset > 0))
			{
				offset = syntaxEditor.Caret.Offset - 1;
				info = this.GetQuickInfo(syntaxEditor, ref offset);
			}
			if (info != null)
			{
				syntaxEditor.IntelliPrompt.QuickInfo.Show(offset, info);
				return true;
			}
			return false;
		}

	}

}
