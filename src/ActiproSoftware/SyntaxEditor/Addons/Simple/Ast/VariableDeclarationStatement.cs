namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Represents a Simple language variable declaration: <c>var x;</c>.
	/// </summary>
	public class VariableDeclarationStatement : AstNode
	{

		/// <summary>
		/// The context ID of the variable name.
		/// </summary>
		public const byte NameContextID = 5;

		#region Constructors/Destructors

		public VariableDeclarationStatement(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the name of the variable.
		/// </summary>
		public Identifier Name
		{
			get { return this.GetChildNode(NameContextID) as Identifier; }
			set { this.ChildNodes.Replace(value, NameContextID); }
		}

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.VariableDeclarationStatement; }
		}

		#endregion

	}

}
