namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;

	/// <summary>
	/// Represents a Simple language function call: <c>Name(arguments)</c>.
	/// </summary>
	public class InvocationExpression : Expression
	{

		/// <summary>
		/// The context IDs of the function name and of the arguments.
		/// </summary>
		public const byte NameContextID = 5;
		public const byte ArgumentContextID = 6;

		#region Constructors/Destructors

		public InvocationExpression(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the argument expressions.
		/// </summary>
		public IAstNodeList Arguments
		{
			get { return new AstNodeListWrapper(this, ArgumentContextID); }
		}

		/// <summary>
		/// Gets or sets the name of the called function.
		/// </summary>
		public Identifier Name
		{
			get { return this.GetChildNode(NameContextID) as Identifier; }
			set { this.ChildNodes.Replace(value, NameContextID); }
		}

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.InvocationExpression; }
		}

		#endregion

	}

}
