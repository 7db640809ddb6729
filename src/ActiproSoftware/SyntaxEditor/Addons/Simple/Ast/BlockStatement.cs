namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;

	/// <summary>
	/// Represents a Simple language block: statements between braces.
	/// </summary>
	public class BlockStatement : AstNode
	{

		/// <summary>
		/// The context ID of the statements.
		/// </summary>
		public const byte StatementContextID = 5;

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="BlockStatement"/> class.
		/// </summary>
		/// <param name="textRange">The range of text spanned by the <see cref="AstNode"/>.</param>
		public BlockStatement(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="SimpleNodeType"/> that identifies the specific node type.
		/// </summary>
		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.BlockStatement; }
		}

		/// <summary>
		/// Gets the statements of the block.
		/// </summary>
		public IAstNodeList Statements
		{
			get { return new AstNodeListWrapper(this, StatementContextID); }
		}

		#endregion

	}

}
