namespace Ixnotec.Common
{
	// a window with its own help topic
	public interface INamedHelp
	{
	}

	// a window that brings itself to the front while it closes
	public interface ITaskActiveNotify
	{
		void onClosing(object sender, object e);
	}
}
