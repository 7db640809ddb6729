namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Represents a Simple language binary operation: <c>+ - * / == !=</c>.
	/// </summary>
	public class BinaryOperatorExpression : Expression
	{

		/// <summary>
		/// The context IDs of the left and right operands.
		/// </summary>
		public const byte LeftExpressionContextID = 5;
		public const byte RightExpressionContextID = 6;

		private string operatorText;

		#region Constructors/Destructors

		public BinaryOperatorExpression(string operatorText, TextRange textRange) : base(textRange)
		{
			this.operatorText = operatorText;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the left operand.
		/// </summary>
		public Expression LeftExpression
		{
			get { return this.GetChildNode(LeftExpressionContextID) as Expression; }
			set { this.ChildNodes.Replace(value, LeftExpressionContextID); }
		}

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.BinaryOperatorExpression; }
		}

		/// <summary>
		/// Gets the operator, such as "+".
		/// </summary>
		public string Operator
		{
			get { return this.operatorText; }
		}

		/// <summary>
		/// Gets or sets the right operand.
		/// </summary>
		public Expression RightExpression
		{
			get { return this.GetChildNode(RightExpressionContextID) as Expression; }
			set { this.ChildNodes.Replace(value, RightExpressionContextID); }
		}

		#endregion

	}

}
