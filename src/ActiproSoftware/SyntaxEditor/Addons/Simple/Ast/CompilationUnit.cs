namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;
	using System.Collections;

	/// <summary>
	/// Represents a Simple language document: its function declarations and the syntax errors found.
	/// </summary>
	public class CompilationUnit : AstNode, ICompilationUnit, ISemanticParseData
	{

		/// <summary>
		/// The context ID of the function declarations.
		/// </summary>
		public const byte FunctionContextID = 5;

		private IList syntaxErrors = new ArrayList();

		#region Constructors/Destructors

		public CompilationUnit(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="FunctionDeclaration"/> nodes.
		/// </summary>
		public IAstNodeList Functions
		{
			get { return new AstNodeListWrapper(this, FunctionContextID); }
		}

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.CompilationUnit; }
		}

		/// <summary>
		/// Gets the list of <see cref="SyntaxError"/> found by the parse.
		/// </summary>
		public IList SyntaxErrors
		{
			get { return this.syntaxErrors; }
			internal set { this.syntaxErrors = value; }
		}

		#endregion

	}

}
