namespace ActiproSoftware.SyntaxEditor.Addons.Simple.Ast
{
	using ActiproSoftware.SyntaxEditor.ParserGenerator;

	/// <summary>
	/// Represents a Simple language number expression.
	/// </summary>
	public class NumberExpression : Expression
	{

		#region Static Members

		/// <summary>
		/// Context IDs for child nodes start at 5. Derived classes would number their own contexts
		/// from this base.
		/// </summary>
		protected const byte NumberExpressionContextIDBase	= 5;

		#endregion

		private int						number;

		#region Constructors/Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="NumberExpression"/> class.
		/// </summary>
		/// <param name="number">The number.</param>
		/// <param name="textRange">The range of text spanned by the <see cref="AstNode"/>.</param>
		public NumberExpression(int number, TextRange textRange) : this(textRange)
		{
			this.number = number;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NumberExpression"/> class.
		/// </summary>
		public NumberExpression()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NumberExpression"/> class.
		/// </summary>
		/// <param name="textRange">The range of text spanned by the <see cref="AstNode"/>.</param>
		public NumberExpression(TextRange textRange) : base(textRange)
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Accepts the operation inside the <see cref="AstVisitor"/>.
		/// </summary>
		/// <param name="visitor">The <see cref="AstVisitor"/> whose logic is being applied.</param>
		protected override void AcceptCore(AstVisitor visitor)
		{
			// Call back to the visitor for specific methods
			//
			if (visitor.OnVisiting(this))
			{
				// A number has no children in the shown code. The check keeps a derived node with
				// children visitable.
				if (this.ChildNodeCount > 0)
					this.AcceptChildren(visitor, this.ChildNodes);
			}
			visitor.OnVisited(this);
		}

		#endregion

		#region SimpleNodeType Property

		/// <summary>
		/// Gets the <see cref="SimpleNodeType"/> that identifies the specific node type.
		/// </summary>
		/// <value>The <see cref="SimpleNodeType"/> that identifies the specific node type.</value>
		public override SimpleNodeType NodeType
		{
			get { return SimpleNodeType.NumberExpression; }
		}

		#endregion

		#region Number Property

		/// <summary>
		/// Gets or sets the number.
		/// </summary>
		/// <value>The number.</value>
		public int Number
		{
			get { return this.number; }
			set { this.number = value; }
		}
		
		#endregion

		#region DisplayText Property

		/// <summary>
		/// Gets a string that provides a <see cref="AstNode"/>-specific display text representation of the <see cref="AstNode"/> instance.
		/// </summary>
		/// <value>A string that provides a node-specific display text representation of the <see cref="AstNode"/> instance.</value>
		/// <remarks>The <see cref="DisplayText"/> property provides an opportunity for <see cref="AstNode"/>s which represent data to return
		/// a text value that reflects a parsed, syntactic value instead of the literal text from the token.</remarks>
		public override string DisplayText
		{
			// For example, a literal 42 displays as "Number 42".
			get { return "Number " + this.Number; }
		}

		#endregion

	}

}
