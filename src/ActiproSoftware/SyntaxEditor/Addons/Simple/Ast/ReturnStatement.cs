namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Represents a Simple language return statement: <c>return expression;</c>.
	/// </summary>
	public class ReturnStatement : AstNode
	{

		/// <summary>
		/// The context ID of the returned expression.
		/// </summary>
		public const byte ExpressionContextID = 5;

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ReturnStatement"/> class.
		/// </summary>
		/// <param name="textRange">The range of text spanned by the <see cref="AstNode"/>.</param>
		public ReturnStatement(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the returned expression.
		/// </summary>
		public Expression Expression
		{
			get { return this.GetChildNode(ExpressionContextID) as Expression; }
			set { this.ChildNodes.Replace(value, ExpressionContextID); }
		}

		/// <summary>
		/// Gets the <see cref="SimpleNodeType"/> that identifies the specific node type.
		/// </summary>
		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.ReturnStatement; }
		}

		#endregion

	}

}
