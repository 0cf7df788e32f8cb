/*
 * Two plain value structs, each pairing text with either an integer or a boolean flag.
 */
namespace Records {
	public struct CodeLabel
	{
		public int Code;
		public string Label;
	}
	public struct FlaggedText 
	{
		public bool Enabled;
		public string Text;
	}
}
