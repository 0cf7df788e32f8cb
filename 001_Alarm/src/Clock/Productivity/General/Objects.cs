namespace Clock.Productivity.General.Objects
{
	/// <summary>
	/// Notify: an object that tells its listeners of a changed parameter (the Manager's State).
	/// </summary>
	public class Notify : Manager.Class.State
	{
		protected void OnParametrChanged(object parametr)
		{
			ItemChanged(parametr);
		}
	}
}
