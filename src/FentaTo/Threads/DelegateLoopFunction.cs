namespace FentaTo.Threads
{
	/// <summary>
	/// One function a ThreadBase calls on each pass of its loop.
	/// </summary>
	public delegate void DelegateLoopFunction();
}
