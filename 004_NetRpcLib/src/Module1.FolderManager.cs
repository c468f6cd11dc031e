unsafe static partial class Module1
{
	internal static std.eh* htz(FolderManager* _this)
	{
		// Address of the std.eh embedded at offset 484, not a copy.
		return (std.eh*)((sbyte*)_this + 484);
	}
}
