namespace msclr.interop
{
	/// <summary>
	/// Holds only the static _Needs_Context flag, which defaults to true.
	/// </summary>
	internal class context_node_base
	{
		public context_node_base()
		{
		}

		// Defines whether the context node class needs to
		// participate in the marshal context.
		// Defines as static so that each context node class will
		// have its own copy of this value.
		public static bool _Needs_Context = true;
	}
}
