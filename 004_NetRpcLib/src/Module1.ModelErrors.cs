unsafe static partial class Module1
{
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hsx(Variable* _this, std.eh* newValue)
	{
		// Always rejects: newValue is ignored and false returned.
		return false;
	}

	internal static void hta(ModelErrorManager* _this)
	{
		// Passes the Variable embedded at offset 16.
		hti(_this, (Variable*)((byte*)_this + 16));
	}
}
