namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Represents a Simple language assignment: <c>x = expression;</c>.
	/// </summary>
	public class AssignmentStatement : AstNode
	{

		/// <summary>
		/// The context IDs of the assigned variable and of the expression.
		/// </summary>
		public const byte VariableContextID = 5;
		public const byte ExpressionContextID = 6;

		#region Constructors/Destructors

		public AssignmentStatement(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the assigned expression.
		/// </summary>
		public Expression Expression
		{
			get { return this.GetChildNode(ExpressionContextID) as Expression; }
			set { this.ChildNodes.Replace(value, ExpressionContextID); }
		}

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.AssignmentStatement; }
		}

		/// <summary>
		/// Gets or sets the assigned variable.
		/// </summary>
		public Identifier Variable
		{
			get { return this.GetChildNode(VariableContextID) as Identifier; }
			set { this.ChildNodes.Replace(value, VariableContextID); }
		}

		#endregion

	}

}
