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

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.ReturnStatement; }
		}

		#endregion

	}

}
