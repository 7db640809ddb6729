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

		public BlockStatement(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Properties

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
