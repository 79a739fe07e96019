namespace App
{
	/// <summary>
	/// Like EventHandler, but the sender is typed and the argument needn't derive from EventArgs.
	/// </summary>
	public delegate void TypedHandler<TSender, TArgs>(TSender sender, TArgs args);

	public delegate void TypedHandler<TSender, TArg1, TArg2>(TSender sender, TArg1 arg1, TArg2 arg2);
}
