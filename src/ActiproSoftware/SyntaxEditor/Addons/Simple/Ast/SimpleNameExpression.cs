namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{

	/// <summary>
	/// Represents a Simple language expression that names a variable or parameter.
	/// </summary>
	public class SimpleNameExpression : Expression
	{

		/// <summary>
		/// The context ID of the name.
		/// </summary>
		public const byte NameContextID = 5;

		#region Constructors/Destructors

		public SimpleNameExpression(Identifier name) : base(name.TextRange)
		{
			this.Name = name;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public Identifier Name
		{
			get { return this.GetChildNode(NameContextID) as Identifier; }
			set { this.ChildNodes.Replace(value, NameContextID); }
		}

		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.SimpleNameExpression; }
		}

		#endregion

	}

}
