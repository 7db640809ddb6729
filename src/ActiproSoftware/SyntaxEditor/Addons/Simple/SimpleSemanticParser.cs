namespace ActiproSoftware.SyntaxEditor.Addons.Simple
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;
	using ActiproSoftware.SyntaxEditor.Addons.Simple.Ast;

	/// <summary>
	/// Parses a Simple document into a <see cref="CompilationUnit"/>; on bad input it records a syntax error and goes on.
	/// </summary>
	/// <remarks>
	/// CompilationUnit := FunctionDeclaration*
	/// FunctionDeclaration := "function" Identifier "(" [Identifier {"," Identifier}] ")" Block
	/// Block := "{" Statement* "}"
	/// Statement := Block | ";" | "var" Identifier ";" | Identifier "=" Expression ";" | "return" Expression ";"
	/// Expression := Sum {("==" | "!=") Sum}
	/// Sum := Product {("+" | "-") Product}
	/// Product := Primary {("*" | "/") Primary}
	/// Primary := Number | Identifier ["(" [Expression {"," Expression}] ")"] | "(" Expression ")"
	/// </remarks>
	public class SimpleSemanticParser : RecursiveDescentSemanticParser
	{

		private CompilationUnit compilationUnit;

		#region Constructors/Destructors

		public SimpleSemanticParser(SimpleRecursiveDescentLexicalParser lexicalParser) : base(lexicalParser)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="CompilationUnit"/> built by <see cref="Parse"/>.
		/// </summary>
		public CompilationUnit CompilationUnit
		{
			get { return this.compilationUnit; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Parses the document.
		/// </summary>
		public void Parse()
		{
			this.compilationUnit = new CompilationUnit(new TextRange(0, this.LexicalParser.Text.Length));
			this.compilationUnit.SyntaxErrors = this.SyntaxErrors;
			while (!this.IsAtEnd)
			{
				if (this.TokenIs(SimpleTokenID.Function))
					this.ParseFunctionDeclaration();
				else
				{
					this.ReportSyntaxError(this.Token.TextRange, "'function' expected.");
					this.SkipToFunction();
				}
			}
		}

		/// <summary>
		/// Parses a function declaration; one without a name is skipped.
		/// </summary>
		private void ParseFunctionDeclaration()
		{
			int startOffset = this.Advance().StartOffset;
			if (!this.TokenIs(SimpleTokenID.Identifier))
			{
				this.ReportSyntaxError(this.Token.TextRange, "Function name expected.");
				this.SkipToFunction();
				return;
			}
			FunctionDeclaration functionDeclaration = new FunctionDeclaration();
			functionDeclaration.Name = this.ParseIdentifier();
			this.compilationUnit.ChildNodes.Add(functionDeclaration, CompilationUnit.FunctionContextID);
			if (this.Expect(SimpleTokenID.OpenParenthesis, "'(' expected."))
			{
				if (this.TokenIs(SimpleTokenID.Identifier))
				{
					do
					{
						if (!this.TokenIs(SimpleTokenID.Identifier))
						{
							this.ReportSyntaxError(this.Token.TextRange, "Parameter name expected.");
							break;
						}
						functionDeclaration.ChildNodes.Add(this.ParseIdentifier(), FunctionDeclaration.ParameterContextID);
					}
					while (this.AdvanceIf(SimpleTokenID.Comma));
				}
				this.Expect(SimpleTokenID.CloseParenthesis, "')' expected.");
			}
			if (!this.TokenIs(SimpleTokenID.OpenCurlyBrace))
			{
				this.ReportSyntaxError(this.Token.TextRange, "'{' expected.");
				while (!this.IsAtEnd && !this.TokenIs(SimpleTokenID.OpenCurlyBrace) && !this.TokenIs(SimpleTokenID.Function))
					this.Advance();
			}
			BlockStatement block = new BlockStatement(new TextRange(this.Token.StartOffset));
			if (this.TokenIs(SimpleTokenID.OpenCurlyBrace))
			{
				bool closed;
				functionDeclaration.BlockStartOffset = this.Token.StartOffset;
				block = this.ParseBlock(out closed);
				if (closed)
					functionDeclaration.BlockEndOffset = block.EndOffset;
			}
			functionDeclaration.BlockStatement = block;
			functionDeclaration.TextRange = new TextRange(startOffset, block.EndOffset);
		}

		/// <summary>
		/// Parses a block at its "{"; an unclosed block ends where the next function or the document end starts.
		/// </summary>
		private BlockStatement ParseBlock(out bool closed)
		{
			BlockStatement block = new BlockStatement(this.Advance().TextRange);
			closed = false;
			while (!this.TokenIs(SimpleTokenID.CloseCurlyBrace))
			{
				if (this.IsAtEnd || this.TokenIs(SimpleTokenID.Function))
				{
					this.ReportSyntaxError(this.Token.TextRange, "'}' expected.");
					block.EndOffset = this.Token.StartOffset;
					return block;
				}
				AstNode statement = this.ParseStatement();
				if (statement != null)
					block.ChildNodes.Add(statement, BlockStatement.StatementContextID);
			}
			block.EndOffset = this.Advance().EndOffset;
			closed = true;
			return block;
		}

		/// <summary>
		/// Parses a statement; answers <see langword="null"/> for ";" and for a statement too broken to keep.
		/// </summary>
		private AstNode ParseStatement()
		{
			IToken start = this.Token;
			AstNode statement = null;
			switch (start.ID)
			{
				case SimpleTokenID.OpenCurlyBrace:
					bool closed;
					return this.ParseBlock(out closed);
				case SimpleTokenID.SemiColon:
					this.Advance();
					return null;
				case SimpleTokenID.Var:
					this.Advance();
					if (!this.TokenIs(SimpleTokenID.Identifier))
					{
						this.ReportSyntaxError(this.Token.TextRange, "Variable name expected.");
						break;
					}
					VariableDeclarationStatement variableDeclaration = new VariableDeclarationStatement(start.TextRange);
					variableDeclaration.Name = this.ParseIdentifier();
					statement = variableDeclaration;
					break;
				case SimpleTokenID.Return:
					this.Advance();
					ReturnStatement returnStatement = new ReturnStatement(start.TextRange);
					returnStatement.Expression = this.ParseExpression();
					statement = returnStatement;
					break;
				case SimpleTokenID.Identifier:
					AssignmentStatement assignment = new AssignmentStatement(start.TextRange);
					assignment.Variable = this.ParseIdentifier();
					if (this.Expect(SimpleTokenID.Assignment, "'=' expected."))
						assignment.Expression = this.ParseExpression();
					statement = assignment;
					break;
			}
			if ((statement == null) || !this.Expect(SimpleTokenID.SemiColon, "';' expected."))
			{
				this.ReportSyntaxError(this.Token.TextRange, "Statement expected.");
				this.SkipToStatementEnd();
			}
			if (statement != null)
				statement.EndOffset = this.PreviousEndOffset;
			return statement;
		}

		/// <summary>
		/// Parses an expression: equality over additive over multiplicative operators, each left-associative.
		/// </summary>
		private Expression ParseExpression()
		{
			return this.ParseBinary(0);
		}

		/// <summary>
		/// Parses the operators of a precedence level (0 "==" "!=", 1 "+" "-", 2 "*" "/") and those binding tighter.
		/// </summary>
		private Expression ParseBinary(int level)
		{
			Expression left = (level == 2) ? this.ParsePrimary() : this.ParseBinary(level + 1);
			while ((left != null) && this.IsOperatorOfLevel(level))
			{
				BinaryOperatorExpression binary = new BinaryOperatorExpression(this.TokenText, left.TextRange);
				this.Advance();
				binary.LeftExpression = left;
				binary.RightExpression = (level == 2) ? this.ParsePrimary() : this.ParseBinary(level + 1);
				binary.EndOffset = this.PreviousEndOffset;
				left = binary;
			}
			return left;
		}

		/// <summary>
		/// Parses a number, a name, a call or a parenthesized expression; records an error and answers <see langword="null"/> for anything else.
		/// </summary>
		private Expression ParsePrimary()
		{
			if (this.TokenIs(SimpleTokenID.Number))
			{
				int number;
				int.TryParse(this.TokenText, out number);
				return new NumberExpression(number, this.Advance().TextRange);
			}
			if (this.TokenIs(SimpleTokenID.OpenParenthesis))
			{
				this.Advance();
				Expression expression = this.ParseExpression();
				this.Expect(SimpleTokenID.CloseParenthesis, "')' expected.");
				return expression;
			}
			if (!this.TokenIs(SimpleTokenID.Identifier))
			{
				this.ReportSyntaxError(this.Token.TextRange, "Expression expected.");
				return null;
			}
			Identifier name = this.ParseIdentifier();
			if (!this.TokenIs(SimpleTokenID.OpenParenthesis))
				return new SimpleNameExpression(name);
			InvocationExpression invocation = new InvocationExpression(name.TextRange);
			invocation.Name = name;
			this.Advance();
			if (!this.TokenIs(SimpleTokenID.CloseParenthesis))
			{
				do
				{
					Expression argument = this.ParseExpression();
					if (argument == null)
						break;
					invocation.ChildNodes.Add(argument, InvocationExpression.ArgumentContextID);
				}
				while (this.AdvanceIf(SimpleTokenID.Comma));
			}
			this.Expect(SimpleTokenID.CloseParenthesis, "')' expected.");
			invocation.EndOffset = this.PreviousEndOffset;
			return invocation;
		}

		/// <summary>
		/// Consumes the current identifier token and answers its node.
		/// </summary>
		private Identifier ParseIdentifier()
		{
			string text = this.TokenText;
			return new Identifier(text, this.Advance().TextRange);
		}

		/// <summary>
		/// Returns whether the current token is a binary operator of a precedence level.
		/// </summary>
		private bool IsOperatorOfLevel(int level)
		{
			switch (this.Token.ID)
			{
				case SimpleTokenID.Equality:
				case SimpleTokenID.Inequality:
					return (level == 0);
				case SimpleTokenID.Addition:
				case SimpleTokenID.Subtraction:
					return (level == 1);
				case SimpleTokenID.Multiplication:
				case SimpleTokenID.Division:
					return (level == 2);
			}
			return false;
		}

		/// <summary>
		/// Skips tokens up to the next "function" or the document end.
		/// </summary>
		private void SkipToFunction()
		{
			while (!this.IsAtEnd && !this.TokenIs(SimpleTokenID.Function))
				this.Advance();
		}

		/// <summary>
		/// Skips the rest of a broken statement: past the next ";", or up to a "}", "function" or the document end.
		/// </summary>
		private void SkipToStatementEnd()
		{
			while (!this.IsAtEnd && !this.TokenIs(SimpleTokenID.CloseCurlyBrace) && !this.TokenIs(SimpleTokenID.Function))
			{
				if (this.Advance().ID == SimpleTokenID.SemiColon)
					return;
			}
		}

		#endregion

	}

}
